/*
 * Wraps Unity's Debug logging. The logError overloads log the message and return an Exception, so
 * callers write throw MyDebug.logError(...) to log and raise in one statement.
 */
using System;
using UnityEngine;

public static class MyDebug
{
    public static Exception logError( string message )
    {
        Debug.LogError( message );
        return new Exception( message );
    }

    public static void logWarring( string message )
    {
        Debug.LogWarning( message );
    }

    public static void log( string message )
    {
        Debug.Log( message );
    }

    public static Exception logError( UnityEngine.Object message )
    {
        Debug.LogError( message );
        return new Exception( message.ToString() );
    }

    public static void logWarring( UnityEngine.Object message )
    {
        Debug.LogWarning( message );
    }

    public static void log( UnityEngine.Object message )
    {
        Debug.Log( message );
    }
}
