using UnityEngine;
public class VFX_MovePlane : MonoBehaviour
{
	//行数
	public float rows;
	//列数
	public float columns;
	//存在时间,0代表物体持续存在
	public float showTime;
	//计时器
	private float currentTime;
	//x,y轴跳跃的间隔
	public float row_distance;
	public float columns_distance;
	//初始化起点
	public float leftbottom_X;
	public float leftbottom_Y;
	
	//标记物体是否移动
	private bool isLife;
	
	private Vector3 vec;
	
	// Use this for initialization
	void Start ()
	{
		// Only x and y jump; z stays at its starting depth.
		vec.z=transform.position.z;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The timer refills every showTime seconds, allowing one jump per cycle.
		if (currentTime <=0)
		{
			isLife=false;
			currentTime=showTime;
		}
		
		if (currentTime <showTime && !isLife)
		{
			isLife=true;
			
			// The int cast floors Random.Range's float result, so cells run from 1 up to rows-1,
			// e.g. rows 5 mostly gives 1 to 4.
			vec.x=leftbottom_X+(int)Random.Range(1,rows)*row_distance;
			vec.y=leftbottom_Y+(int)Random.Range(1,columns)*columns_distance;
			transform.position=vec;
			
		}
		currentTime-=Time.deltaTime;
	}
}
