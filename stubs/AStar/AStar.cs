// A* Pathfinding replacement (the A* Pathfinding Project is a Unity asset that no registry serves):
// a grid graph on the AstarPath component, Scan() blocking the cells under solid colliders of the
// layer "Nesneler", and Seeker.StartPath running A* over eight neighbours.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Pathfinding
{
    public delegate void OnPathDelegate(Path p);
}

public class Path
{
    public List<Vector3> vectorPath = new List<Vector3>();
    public bool error;
    /// <summary>
    /// This is always true here, since the stub computes a path completely inside StartPath,
    /// whereas in the A* Pathfinding Project a path is calculated asynchronously and reports false
    /// until then.
    /// </summary>
    public bool IsDone() { return true; }
}

public class AstarPath : MonoBehaviour
{
    public static AstarPath active;

    /// <summary>The grid: its centre, its size in cells and the size of a cell.</summary>
    public Vector3 center;
    public int width = 100, depth = 100;
    public float nodeSize = 1;

    bool[,] blocked;

    void Awake() { active = this; }

    public void Scan()
    {
        blocked = new bool[width, depth];
        // Obstacles come only from the fixed layer "Nesneler", whereas the A* Pathfinding
        // Project's grid graph tests collisions against a configurable layer mask.
        int layer = LayerMask.NameToLayer("Nesneler");
        foreach (var c in FindObjectsOfType<Collider>())
        {
            if (!c.enabled || c.isTrigger || c.gameObject.layer != layer) continue;
            Vector3 min = c.transform.position + c.transform.rotation * c.center - Extents(c);
            Vector3 max = c.transform.position + c.transform.rotation * c.center + Extents(c);
            Cell(min, out int x0, out int z0);
            Cell(max, out int x1, out int z1);
            for (int x = x0; x <= x1; x++)
                for (int z = z0; z <= z1; z++)
                    if (Overlaps(x, z, min, max)) blocked[x, z] = true;
        }
    }

    static Vector3 Extents(Collider c)
    {
        return c is SphereCollider s ? Vector3.one * s.radius : ((BoxCollider)c).size / 2;
    }

    bool Overlaps(int x, int z, Vector3 min, Vector3 max)
    {
        Vector3 p = Position(x, z, 0);
        float h = nodeSize / 2;
        return p.x + h > min.x && p.x - h < max.x && p.z + h > min.z && p.z - h < max.z;
    }

    Vector3 Origin { get { return center - new Vector3(width * nodeSize / 2, 0, depth * nodeSize / 2); } }

    void Cell(Vector3 p, out int x, out int z)
    {
        Vector3 o = Origin;
        x = Mathf.Clamp((int)Math.Floor((p.x - o.x) / nodeSize), 0, width - 1);
        z = Mathf.Clamp((int)Math.Floor((p.z - o.z) / nodeSize), 0, depth - 1);
    }

    Vector3 Position(int x, int z, float y)
    {
        Vector3 o = Origin;
        return new Vector3(o.x + (x + 0.5f) * nodeSize, y, o.z + (z + 0.5f) * nodeSize);
    }

    internal Path FindPath(Vector3 start, Vector3 end)
    {
        if (blocked == null) Scan();
        var path = new Path();
        Cell(start, out int sx, out int sz);
        Cell(end, out int ex, out int ez);
        if (blocked[ex, ez] && !NearestFree(ref ex, ref ez)) { path.error = true; return path; }

        var cost = new Dictionary<(int, int), float> { [(sx, sz)] = 0 };
        var from = new Dictionary<(int, int), (int, int)>();
        var open = new PriorityQueue<(int, int), float>();
        open.Enqueue((sx, sz), 0);
        var closed = new HashSet<(int, int)>();
        while (open.Count > 0)
        {
            var cur = open.Dequeue();
            if (!closed.Add(cur)) continue;
            if (cur == (ex, ez))
            {
                var cells = new List<(int, int)>();
                for (var c = cur; c != (sx, sz); c = from[c]) cells.Add(c);
                cells.Reverse();
                path.vectorPath.Add(start);
                foreach (var (x, z) in cells.Take(Math.Max(0, cells.Count - 1))) path.vectorPath.Add(Position(x, z, start.y));
                path.vectorPath.Add(end);
                return path;
            }
            for (int dx = -1; dx <= 1; dx++)
                for (int dz = -1; dz <= 1; dz++)
                {
                    int nx = cur.Item1 + dx, nz = cur.Item2 + dz;
                    if ((dx == 0 && dz == 0) || nx < 0 || nz < 0 || nx >= width || nz >= depth || blocked[nx, nz]) continue;
                    if (dx != 0 && dz != 0 && (blocked[cur.Item1 + dx, cur.Item2] || blocked[cur.Item1, cur.Item2 + dz])) continue;
                    float g = cost[cur] + (dx != 0 && dz != 0 ? 1.41421356f : 1f);
                    if (cost.TryGetValue((nx, nz), out float old) && old <= g) continue;
                    cost[(nx, nz)] = g;
                    from[(nx, nz)] = cur;
                    float h = (float)Math.Sqrt((nx - ex) * (nx - ex) + (nz - ez) * (nz - ez));
                    open.Enqueue((nx, nz), g + h);
                }
        }
        path.error = true;
        return path;
    }

    bool NearestFree(ref int x, ref int z)
    {
        for (int r = 1; r < Math.Max(width, depth); r++)
            for (int dx = -r; dx <= r; dx++)
                for (int dz = -r; dz <= r; dz++)
                {
                    int nx = x + dx, nz = z + dz;
                    if (Math.Max(Math.Abs(dx), Math.Abs(dz)) != r || nx < 0 || nz < 0 || nx >= width || nz >= depth || blocked[nx, nz]) continue;
                    x = nx; z = nz;
                    return true;
                }
        return false;
    }
}

public class Seeker : MonoBehaviour
{
    public Path StartPath(Vector3 start, Vector3 end, Pathfinding.OnPathDelegate callback)
    {
        // The callback runs before StartPath returns, within the caller's frame, whereas the A*
        // Pathfinding Project queues the request and calls back later, normally in a following
        // frame.
        Path p = AstarPath.active == null ? new Path { error = true } : AstarPath.active.FindPath(start, end);
        if (callback != null) callback(p);
        return p;
    }
}
