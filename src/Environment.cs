/*
 * Reports a fixed platform code, ANDROID; EDITOR_STANDALONE is unassigned and therefore 0,
 * distinct from both.
 */
using UnityEngine;

public class Environment
{
    public static readonly int ANDROID = 1;
    public static readonly int IPHONE = 2;
    public static readonly int EDITOR_STANDALONE;

    private static readonly int ENVIRONMENT = ANDROID;

    public static int Current
    {
        get
        {
            return ENVIRONMENT;
        }

    }
}
