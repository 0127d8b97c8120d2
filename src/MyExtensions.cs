/*
 * Holds extension helpers. Roundup returns a copy of the vector with each component rounded to the
 * given number of decimals, with halves going away from zero.
 */
using System;
using UnityEngine;

public static class MyExtensions
{
    const string photonPlayerShotsKey = "pShots";
    const string photonPlayerlevelKey = "pLevel";
    const string photonPlayerServerIdKey = "pId";
    const string photonPlayerBallInHoleKey = "pBallIn";
    const string photonPlayerBallSkinIdKey = "pbskId";
    const string photonPlayerAimPointerIdKey = "paimpId";
    const string PLAYFAB_ID_KEY = "playfabId";  
    public static Vector3 Roundup(this Vector3 v3, int decimals)
    {
        // Each component is rounded as a double and cast back to float, so 1.25 with 1 decimal
        // gives 1.3 and -1.25 gives -1.3. Math.Round accepts only 0 to 15 decimals.
        v3.x = (float)Math.Round(v3.x, decimals, MidpointRounding.AwayFromZero);
        v3.y = (float)Math.Round(v3.y, decimals, MidpointRounding.AwayFromZero);
        v3.z = (float)Math.Round(v3.z, decimals, MidpointRounding.AwayFromZero);
        return v3;
    }
}
