/*
 * Draws a box outline around a block region. createBox instantiates the wireframe prefab, attaches
 * this component, and stores the bounds widened by half a unit on each side. It also hides the
 * object and publishes it as Instance, which always refers to the most recently created box.
 * Because the object is inactive, Start waits until Show activates it. Start then builds 8 corners
 * and 12 edges through init and gives each child LineRenderer the endpoints of the edge with the
 * same index.
 */
using UnityEngine;

public class BoxWireframe : MonoBehaviour {

    #region - Fields
    private static BoxWireframe instance;
    private float maxX, maxY, maxZ;
    private float minX, minY, minZ;

    private Point[] point;

    private Line[] line;

    private LineRenderer[] lineRenderer;
    #endregion

    #region - GetterSetter
    public static BoxWireframe Instance {
        get {
            return instance;
        }
        private set {
            instance = value;
        }
    }
    #endregion

    #region - BuildMethod
    public static GameObject createBox( int maxX, int maxY, int maxZ, int minX, int minY, int minZ ) {

        GameObject box = Instantiate( Resources.Load( "Prefab/Misc/BoxWireframe", typeof(GameObject) ) ) as GameObject;
        box.name = "BoxWireframe";
        Instance = box.AddComponent<BoxWireframe>();
        // Widening by 0.5 turns integer bounds into outer faces: with max 3 and min 0 the box
        // spans -0.5 to 3.5, which is 4 units for 4 integer positions.
        Instance.maxX = maxX + 0.5f;
        Instance.maxY = maxY + 0.5f;
        Instance.maxZ = maxZ + 0.5f;
        Instance.minX = minX - 0.5f;
        Instance.minY = minY - 0.5f;
        Instance.minZ = minZ - 0.5f;
        Instance.Hide();

        return box;
    }

    private void init(){
        point = new Point[8];
        line = new Line[12];
        point[0] = new Point( minX, minY, minZ );
        point[1] = new Point( maxX, minY, minZ );
        point[2] = new Point( maxX, minY, maxZ );
        point[3] = new Point( minX, minY, maxZ );
        point[4] = new Point( minX, maxY, minZ );
        point[5] = new Point( maxX, maxY, minZ );
        point[6] = new Point( maxX, maxY, maxZ );
        point[7] = new Point( minX, maxY, maxZ );
        line[0] = new Line( point[0], point[1] );
        line[1] = new Line( point[1], point[2] );
        line[2] = new Line( point[2], point[3] );
        line[3] = new Line( point[3], point[0] );
        line[4] = new Line( point[4], point[5] );
        line[5] = new Line( point[5], point[6] );
        line[6] = new Line( point[6], point[7] );
        line[7] = new Line( point[7], point[4] );
        line[8] = new Line( point[0], point[4] );
        line[9] = new Line( point[1], point[5] );
        line[10] = new Line( point[2], point[6] );
        line[11] = new Line( point[3], point[7] );
    }
    #endregion

    #region - UnityManagedMethod
    void Start() {
        init();
        // Renderers are paired with lines by index, so the prefab needs at most 12 LineRenderers;
        // fewer leaves edges undrawn.
        lineRenderer = GetComponentsInChildren<LineRenderer>();
        for( int i = 0 ; i < lineRenderer.Length ; ++ i ){
            lineRenderer[i].SetPosition( 0, Point.toVector3( line[i].getStartPoint() ) );
            lineRenderer[i].SetPosition( 1, Point.toVector3( line[i].getEndPoint() ) );
        }
    }
    #endregion

    #region - PublicMethod
    public void Show(){
        // Activates or deactivates the object together with every child, including the line
        // renderers.
        this.gameObject.SetActiveRecursively( true );
    }
    public void Hide(){
        this.gameObject.SetActiveRecursively( false );
    }
    #endregion
}
