/*
 * Holds a segment as references to two Point objects. The setters copy coordinates into the
 * existing Point instead of replacing it, so any other holder of that Point sees the change. In
 * BoxWireframe, each corner is shared by three edges, so moving one edge's endpoint moves the same
 * corner on the other two edges.
 */
using UnityEngine;

public class Line {

    #region - Fields
    private readonly Point start;
    private readonly Point end;
    #endregion

    #region - BuildMethod
    public Line( Point start, Point end ){
        this.start = start;
        this.end = end;
    }
    #endregion

    #region - PublicMethod
    public Point getStartPoint(){
        return start;
    }

    public Point getEndPoint(){
        return end;
    }

    public void setStartPoint( Point point ){
        start.setX( point.getX() );
        start.setY( point.getY() );
        start.setZ( point.getZ() );
    }

    public void setEndPoint( Point point ){
        end.setX( point.getX() );
        end.setY( point.getY() );
        end.setZ( point.getZ() );
    }
    #endregion
}
