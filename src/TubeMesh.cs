using System;
using UnityEngine;

/// <summary>
/// Builds a tube from a ring of _EdgeCount vertices per point, plus one seam vertex. Needs at least
/// 2 points.
/// </summary>
public class TubeMesh
{
    public Vector3[] _Points;

    private Vector3[] _PointLookup;
    private Vector3[] _TangentLookup;
    private Vector3[] _NormalLookup;

    private Vector3[] _Directions;
    private Quaternion[] _Rotations;
    private float[] _SteepnessAngles;

    private float _Radius = 0.1f;
    private int _EdgeCount = 12;

    private Vector3 _LastUp;

    public GameObject _MeshObject;

    public TubeMesh(Vector3[] points, float radius = 0.5f, int edgeCount = 12)
    {
        _Points = points;
        _Radius = radius;
        _EdgeCount = edgeCount;
    }

    public TubeMesh(Vector3[] points, TubeMesh last, float radius = 0.5f, int edgeCount = 12)
    {
        _Points = points;
        _Radius = radius;
        _EdgeCount = edgeCount;
    }

    public void SetPoints(Vector3[] points)
    {
        _Points = points;
    }

    /// <summary>
    /// Rotations must run before steepness, because they fill _Directions. The material is set only
    /// when the object is first made; later calls just swap the mesh.
    /// </summary>
    public void CreateMesh(Rect UVRect, Material Mat)
    {
        UpdateCircleLookup();
        UpdateRotations();
        UpdateSteepnessAngles();

        if (_MeshObject == null)
        {
            _MeshObject = new GameObject("_TubeMesh", new Type[] {typeof (MeshFilter), typeof (MeshRenderer)});

            _MeshObject.GetComponent<MeshFilter>().mesh = CreateMesh(UVRect);
            _MeshObject.GetComponent<MeshRenderer>().material = Mat;
        }
        else
        {
            // The replaced mesh is destroyed, or one would pile up for every rebuild.
            UnityEngine.Object.Destroy(_MeshObject.GetComponent<MeshFilter>().mesh);
            _MeshObject.GetComponent<MeshFilter>().mesh = CreateMesh(UVRect);
        }
    }

    public void CreateMesh(Material Mat)
    {
        CreateMesh(new Rect(0, 0, 1, 1), Mat);
    }

    public Mesh CreateMesh(Rect _UVRect)
    {
        Mesh m = new Mesh(); //i will build this myself, nothing to do from parent!
        // Each ring has _EdgeCount+1 vertices. 10 points with 12 edges gives 130.
        int total = _Points.Length * (_EdgeCount + 1);

        Vector3[] vertices = new Vector3[total];
        Vector3[] normals = new Vector3[total];

        int cnt = 0;

        Matrix4x4 matrix = new Matrix4x4();

        //first devide our _Points into edges
        //fill points
        for (int i = 0; i < _Points.Length; i++)
        {
            // Scale is the radius, so the unit-circle lookup becomes a ring of that radius.
            matrix.SetTRS(_Points[i], _Rotations[i], Vector3.one*_Radius); //create a proper transformation matrix

            for (int c = 0; c < _EdgeCount; c++)
            {
                //This isn't a new point but a stored one!
                vertices[cnt++] = matrix.MultiplyPoint3x4(_PointLookup[c]);
            }

            //square it off
            vertices[cnt] = vertices[cnt - _EdgeCount];
            cnt++;
        }

        // fill normals
        int sCount = 0;
        for (int i = 0; i < _Points.Length; i++)
        {
            for (int c = 0; c < _EdgeCount; c++)
            {
                normals[sCount] = _Rotations[i]*Quaternion.AngleAxis(_SteepnessAngles[i], _TangentLookup[c])*
                                  _NormalLookup[c];
                sCount++;
            }

            // The seam normal matches its duplicated vertex.
            normals[sCount] = normals[sCount - _EdgeCount];
            sCount++;
        }

        // Segments × edges × 2 triangles × 3 indices. 10 points with 12 edges gives 648.
        int[] triangles = new int[(_Points.Length - 1)*_EdgeCount*3*2];
        int a = 0;
        int b = 0;

        // a and a+1 are on this ring; a+_EdgeCount+1 and a+_EdgeCount+2 are the same spots on the
        // next ring, because each ring is _EdgeCount+1 wide.
        int[] tArr = new int[]
        {
            0, 1, _EdgeCount + 2, //first triangle of the quad
            0, _EdgeCount + 2, _EdgeCount + 1 //second triangle of the quad
        };

        //now we calcutlate the triangles
        for (int i = 0; i < _Points.Length - 1; i++)
        {
            for (int j = 0; j < _EdgeCount; j++) //will break if egdeCount is 0!
            {
                for (int t = 0; t < tArr.Length; t++)
                {
                    triangles[b++] = a + tArr[t];
                }

                a++;
            }
            // Skips the seam vertex so a starts at the next ring.
            a++; //this one is already calculated, so the loop skips it
        }

        a += _EdgeCount + 1;

        m.vertices = vertices;
        m.triangles = triangles;
        m.normals = normals;

        return m;
    }

    private void UpdateCircleLookup()
    {   
        _PointLookup = new Vector3[_EdgeCount];
        _NormalLookup = new Vector3[_EdgeCount];
        _TangentLookup = new Vector3[_EdgeCount];
        float invEdge = 1f/_EdgeCount;
        for (int i = 0; i < _EdgeCount; i++)
        {
            //using PI * 2 to go around a full circle
            float a = i*invEdge*Mathf.PI*2;

            // Unit circle in the XY plane, so after rotation the local z runs along the tube.
            _PointLookup[i] = new Vector3(Mathf.Cos(a), Mathf.Sin(a), 0);
            _NormalLookup[i] = _PointLookup[i];
            _TangentLookup[i] = Vector3.Cross(_NormalLookup[i], Vector3.forward);
        }
    } //We need one circle to get started!

    /// <summary>
    /// Angles are in degrees; CreateMesh tilts each ring's normals about the circle tangents by
    /// them.
    /// </summary>
    private void UpdateSteepnessAngles()
    {
        _SteepnessAngles = new float[_Points.Length]; //we need to calculate the steepness angle for each _Point

        float[] deltaAngles = new float[_Points.Length - 1];

        for (int i = 0; i < _Points.Length - 1; i++)
        {
            float deltaAngle;

            //we don't want the first segment to be a corner, because the perpendicular bisector isn't needed for that
            if (i == 0)
            {
                deltaAngle = deltaAngles[0];
            }
            else
            {
                deltaAngle = (deltaAngles[i] + deltaAngles[i - 1])*0.5f;
            }

            if (deltaAngle == 0) //if it's zero don't bother wasting calculations
            {
                _SteepnessAngles[i] = 0;
            }
            else
            {
                //but if it's not a value get calculating ith the Atan2!
                _SteepnessAngles[i] = -Mathf.Atan2(deltaAngle, _Directions[i].magnitude)*
                                      Mathf.Rad2Deg;
            }

        }
        //don't forget the last one
        _SteepnessAngles[_Points.Length - 1] =
            -Mathf.Atan2(deltaAngles[deltaAngles.Length - 1], _Directions[_Directions.Length - 1].magnitude)*
            Mathf.Rad2Deg;
    }

    /// <summary>
    /// Directions point to the next point. Zero-length segments may borrow a neighbour's direction,
    /// and the last direction copies the one before it. Needs at least 2 points.
    /// </summary>
    private void UpdateRotations()
    {
        _Rotations = new Quaternion[_Points.Length];

        //fill directions
        _Directions = new Vector3[_Points.Length];

        for (int i = 0; i < _Points.Length - 1; i++)
        {
            _Directions[i].Set(_Points[i + 1].x - _Points[i].x, _Points[i + 1].y - _Points[i].y,
                _Points[i + 1].z - _Points[i].z);
        }
        for (int i = 0; i < _Points.Length - 1; i++)
        {
            if (_Directions[i] == Vector3.zero)
            {
                if (i + 1 < _Directions.Length - 1 && _Directions[i + 1] != Vector3.zero)
                {
                    _Directions[i].Set(_Directions[i + 1].x, _Directions[i + 1].y, _Directions[i + 1].z);
                }
                else if (i - 1 >= 0 && _Directions[i - 1] != Vector3.zero)
                {
                    _Directions[i].Set(_Directions[i - 1].x, _Directions[i - 1].y, _Directions[i - 1].z);
                }
            }
        }

        //the last direction will always be the copy of the previous one
        _Directions[_Points.Length - 1] = _Directions[_Points.Length - 2];

        Vector3 d = Vector3.zero;

        Vector3 up;

        // _LastUp persists across calls, so rebuilding keeps the same starting roll.
        if (_LastUp == Vector3.zero)
        {
            // A vertical first direction would be parallel to world up, so right is used instead.
            up = _Directions[0].x == 0 && _Directions[0].z == 0 ? Vector3.right : Vector3.up;
        }
        else
        {
            up = _LastUp;
        }

        //calculate rotations by using the Look Rotation
        for (int i = 0; i < _Points.Length; i++)
        {
            // Interior points use the sum of both adjoining segments, so the ring sits on the
            // bisector.
            if ((i != 0 && i != _Points.Length - 1))
            {
                d.Set(_Directions[i].x + _Directions[i - 1].x, _Directions[i].y + _Directions[i - 1].y,
                    _Directions[i].z + _Directions[i - 1].z);
            }
            else if (_Points[0] == _Points[_Points.Length - 1])
            {
                d.Set(_Directions[_Points.Length - 1].x + _Directions[0].x,
                    _Directions[_Points.Length - 1].y + _Directions[0].y,
                    _Directions[_Points.Length - 1].z + _Directions[0].z);
            }
            else
            {
                d.Set(_Directions[i].x, _Directions[i].y, _Directions[i].z);
            }

            if (d == Vector3.zero)
            {
                // Opposite directions cancel, for example a U-turn, and then no rotation is
                // defined.
                _Rotations[i] = Quaternion.identity;
            }
            else
            {
                d.Normalize();
                // Carries the previous up forward and makes it perpendicular to d, so the roll
                // doesn't jump between rings.
                var r = Vector3.Cross(up, d);
                up = Vector3.Cross(d, r);

                if (i == 0)
                {
                    _LastUp = up;
                }

                _Rotations[i].SetLookRotation(d, up);
            }
        }
    }
}
