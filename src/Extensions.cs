/*
 * Color extensions that ignore the receiver and return a fixed color, with 0–255 channel values
 * divided by 255.
 */
using UnityEngine;

static class Extensions
{
    public static Color orenge (this Color c )
    {

        c=new Color(255.0f / 255.0f, 216.0f / 255.0f, 0.0f / 255.0f);

        return c; 
    }

    public static Color lightGray(this Color c)
    {

        c = new Color(140.0f / 255.0f, 140.0f / 255.0f, 140.0f / 255.0f);

        return c;
    }

    

}
