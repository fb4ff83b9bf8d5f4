/*
 * Turns the object around its y axis by horizontal mouse drags. A press starts a drag only near
 * the object's projected screen x. While the button is held, each frame rotates the object by the
 * x movement since the last frame, and release ends the drag. With showTouch set, OnGUI draws the
 * touch zone as a thin bar.
 */
using UnityEngine;

internal class TouchRotate : MonoBehaviour
{
	protected GameObject rotaObj;
	public bool showTouch = false;
	protected Vector3 _prePressPos = Vector3.zero;
	protected Vector3 _Rota = Vector3.zero;
	bool _Press = false;
	public int width = 50;
	Rect touchRec;
	float tempf;
	Texture2D tex;

	void Start()
	{
		rotaObj = gameObject;
		touchRec = new Rect();
		tex = new Texture2D(1,1,TextureFormat.RGBA32,true);
		tex.SetPixel(1,1,Color.red);
		tex.Apply();
	}

	void Update()
	{
		if (Input.GetButton("Fire1"))
		{
			if (_Press)
			{
			    if (_prePressPos != Input.mousePosition)
			    {
			    // Previous minus current x: dragging 10 pixels right rotates by -10 degrees about
			    // y.
			    _Rota.y = (_prePressPos - Input.mousePosition).x;
			    rotaObj.transform.Rotate(_Rota);
			    _prePressPos = Input.mousePosition;
			    }		   
			}
			else if (Mathf.Abs(Input.mousePosition.x - Camera.mainCamera.WorldToScreenPoint(rotaObj.transform.position).x)<width >> 1)
			{
				_Press = true;
			   _prePressPos = Input.mousePosition;
			}
		}
		else if(Input.GetButtonUp("Fire1"))
			_Press = false;
	}

	void OnGUI()
	{
		if (! showTouch) return;
		// The bar's left edge is half the width left of the projected point, centring it on the
		// zone.
		touchRec.x = Camera.mainCamera.WorldToScreenPoint(rotaObj.transform.position).x - (width >> 1);
		touchRec.width = width;
		touchRec.y = Camera.mainCamera.WorldToScreenPoint(rotaObj.transform.position).y;
		touchRec.height = 2;
        GUI.DrawTexture(touchRec, tex);
		
	}
}
