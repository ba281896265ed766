/*
 * Extension methods that rotate a vector about one world axis by an angle in radians. Because
 * Vector3 is a struct passed by value, they return a rotated copy and the caller's vector stays
 * unchanged.
 */
using UnityEngine;

public static class Vector3Extensions {
     public static Vector3 RotateX(this Vector3 v, float angle) {
          float sin = Mathf.Sin(angle);
          float cos = Mathf.Cos(angle);

          // The old components are saved first because v.y is overwritten before v.z is computed
          // from it.
          float ty = v.y;
          float tz = v.z;
          v.y = (cos * ty) - (sin * tz);
          v.z = (cos * tz) + (sin * ty);
          return v;
     }
     public static Vector3 RotateY(this Vector3 v, float angle) {
          float sin = Mathf.Sin(angle);
          float cos = Mathf.Cos(angle);

          float tx = v.x;
          float tz = v.z;
          v.x = (cos * tx) + (sin * tz);
          v.z = (cos * tz) - (sin * tx);
          return v;
     }
     public static Vector3 RotateZ(this Vector3 v, float angle) {
          float sin = Mathf.Sin(angle);
          float cos = Mathf.Cos(angle);

          float tx = v.x;
          float ty = v.y;
          // Example: RotateZ of (1,0,0) by π/2 gives x = 0·1 − 1·0 = 0 and y = 0·0 + 1·1 = 1, so
          // (0,1,0).
          v.x = (cos * tx) - (sin * ty);
          v.y = (cos * ty) + (sin * tx);
          return v;
     }
}
