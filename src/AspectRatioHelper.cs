/*
 * Reduces a width and height to a small whole-number aspect ratio by searching for the least
 * multiplier that turns the width/height quotient into a near integer. The four overloads repeat
 * the same search for int or Vector2 input, and two of them also log the result.
 */
using System;
using UnityEngine;


public static class AspectRatioHelper
{
    public static Vector2 GetAspectRatio(int x, int y)
    {
        // A y of 0 would give infinity or NaN, which the loop below never matches, so it returns zero.
        if (y == 0)
        {
            return Vector2.zero;
        }
        float floatRatio = (float)x / (float)y; //1.77777779  

        int multiplier = 0; //y = 9 of 16 : 9
        // Tries multipliers 1, 2, 3 and so on until the quotient times the multiplier, rounded to
        // two decimals, equals its nearest integer. For 1920x1080 the quotient 1.7777778 first
        // passes at 9, giving 16.00, so the result is (16, 9); 2160x1080 passes at 1 and gives (2,
        // 1).
        do
        {
            multiplier += 1;
        } while (Math.Round((float)(floatRatio * multiplier), 2) != Mathf.RoundToInt(floatRatio * multiplier));

        return new Vector2((float)Math.Round(floatRatio * multiplier, 2), multiplier);
    }

    public static Vector2 GetAspectRatio(Vector2 xy)
    {
        if (xy.y == 0)
        {
            return Vector2.zero;
        }
        float floatRatio = xy.x / xy.y; 

        int multiplier = 0; //y = 9 of 16 : 9
        do
        {
            multiplier += 1;
        } while (Math.Round((float)(floatRatio * multiplier), 2) != Mathf.RoundToInt(floatRatio * multiplier));

        return new Vector2((float)Math.Round(floatRatio * multiplier, 2), multiplier);
    }

    public static Vector2 GetAspectRatio(int x, int y, bool debug)
    {
        if (y == 0)
        {
            return Vector2.zero;
        }
        float floatRatio = (float)x / (float)y; 

        int multiplier = 0; //y = 9 of 16 : 9
        do
        {
            multiplier += 1;
        } while (Math.Round((float)(floatRatio * multiplier), 2) != Mathf.RoundToInt(floatRatio * multiplier));

        if (debug)
        {
            // The logged value is not rounded to two decimals, unlike the returned x.
            Debug.Log("Aspect ratio is " + floatRatio * multiplier + ":" + multiplier + " (Resolution: " + x + "x" + y + ")");
        }

        return new Vector2((float)Math.Round(floatRatio * multiplier, 2), multiplier);
    }

    public static Vector2 GetAspectRatio(Vector2 xy, bool debug)
    {
        if (xy.y == 0)
        {
            return Vector2.zero;
        }
        float floatRatio = xy.x / xy.y; //1.77777779

        int multiplier = 0; //y = 9 of 16 : 9
        do
        {
            multiplier += 1;
        } while (Math.Round((float)(floatRatio * multiplier), 2) != Mathf.RoundToInt(floatRatio * multiplier));

        if (debug)
        {
            Debug.Log("Aspect ratio is " + floatRatio * multiplier + ":" + multiplier + " (Resolution: " + xy.x + "x" + xy.y + ")");
        }

        return new Vector2((float)Math.Round(floatRatio * multiplier, 2), multiplier);
    }

}
