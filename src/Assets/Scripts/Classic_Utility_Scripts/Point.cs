/*
 * Stores a mutable 3D coordinate with getters and setters, and toVector3 converts it to a Unity
 * Vector3. Because Point is a class, every holder of one instance sees changes made through any
 * setter. Passing null to toVector3 throws when getX is called.
 */
using UnityEngine;

public class Point {

    #region - Fields
    private float x;
    private float y;
    private float z;
    #endregion

    #region - BuildMethod
    public Point( float x, float y, float z ){
        this.x = x;
        this.y = y;
        this.z = z;
    }
    #endregion

    #region - GetterSetter
    public float getX(){
        return x;
    } 
    public float getY(){
        return y;
    }
    public float getZ(){
        return z;
    }
    public void setX( float x ){
        this.x = x;
    }
    public void setY( float y ){
        this.y = y;
    }
    public void setZ( float z ){
        this.z = z;
    }
    #endregion

    #region - SignatureMethod
    public static Vector3 toVector3( Point point ){
        return new Vector3( point.getX(), point.getY(), point.getZ() );
    }
    #endregion
}
