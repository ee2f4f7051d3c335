/*
 * Triangulates a simple polygon by ear clipping, using only x and y of the points. Triangulate
 * orders vertex indices by the sign of Area so the working list runs counter-clockwise, then
 * repeatedly asks Snip whether three consecutive entries form an ear, emits it and removes the
 * middle one until two remain. Returned indices refer to the input order.
 */
using System.Collections.Generic;
using UnityEngine;

public class Triangulator
{
	private List<Vector2> mPoints = new List<Vector2>();

	public Triangulator(Vector2[] points)
	{
		mPoints = new List<Vector2>(points);
	}
	
	public Triangulator(List<Vector3> points)
	{
		mPoints = new List<Vector2>();
		foreach (var point in points)
		{
			mPoints.Add(new Vector2(point.x, point.y));
		}
	}

	public int[] Triangulate()
	{
		var indices = new List<int>();

		var n = mPoints.Count;
		if (n < 3)
			return indices.ToArray();

		var V = new int[n];
		if (Area() > 0)
		{
			for (var v = 0; v < n; v++)
				V[v] = v;
		}
		else
		{
			for (var v = 0; v < n; v++)
				V[v] = (n - 1) - v;
		}

		var nv = n;
		// Allows 2·nv tries without finding an ear; when they run out, as with degenerate or
		// self-intersecting input, the triangles found so far are returned.
		var count = 2 * nv;
		var m = 0;
		for (var v = nv - 1; nv > 2;)
		{
			if ((count--) <= 0)
			{
				return indices.ToArray();
			}

			int u = v;
			if (nv <= u)
				u = 0;
			v = u + 1;
			if (nv <= v)
				v = 0;
			int w = v + 1;
			if (nv <= w)
				w = 0;

			if (Snip(u, v, w, nv, V))
			{
				int a, b, c, s, t;

				a = V[u];
				b = V[v];
				c = V[w];
				indices.Add(a);
				indices.Add(b);
				indices.Add(c);
				m++;
				for (s = v, t = v + 1; t < nv; s++, t++)
					V[s] = V[t];
				nv--;
				count = 2 * nv;
			}
		}
		
		// Reversing the whole list also reverses each triangle's vertex order, flipping the
		// winding used while clipping.
		indices.Reverse();
		return indices.ToArray();
	}

	private float Area()
	{
		int n = mPoints.Count;
		float A = 0.0f;
		int p = n - 1;
		// Shoelace sum, positive for counter-clockwise order with y up; the square
		// (0,0),(1,0),(1,1),(0,1) gives 1.
		for (int q = 0; q < n; p = q++)
		{
			Vector2 pval = mPoints[p];
			Vector2 qval = mPoints[q];
			A += pval.x * qval.y - qval.x * pval.y;
		}
		return (A * 0.5f);
	}

	private bool Snip(int u, int v, int w, int n, int[] V)
	{
		int p;
		Vector2 A = mPoints[V[u]];
		Vector2 B = mPoints[V[v]];
		Vector2 C = mPoints[V[w]];

		// A cross product below Mathf.Epsilon means a reflex or collinear corner, which cannot be
		// an ear.
		if (Mathf.Epsilon > (((B.x - A.x) * (C.y - A.y)) - ((B.y - A.y) * (C.x - A.x))))
			return false;

		for (p = 0; p < n; p++)
		{
			if ((p == u) || (p == v) || (p == w)) continue;

			Vector2 P = mPoints[V[p]];
			if (InsideTriangle(A, B, C, P))
				return false;
		}

		return true;
	}

	private bool InsideTriangle(Vector2 A, Vector2 B, Vector2 C, Vector2 P)
	{
		float ax, ay, bx, by, cx, cy, apx, apy, bpx, bpy, cpx, cpy;
		float cCROSSap, bCROSScp, aCROSSbp;

		ax = C.x - B.x; ay = C.y - B.y;
		bx = A.x - C.x; by = A.y - C.y;
		cx = B.x - A.x; cy = B.y - A.y;
		apx = P.x - A.x; apy = P.y - A.y;
		bpx = P.x - B.x; bpy = P.y - B.y;
		cpx = P.x - C.x; cpy = P.y - C.y;

		aCROSSbp = ax * bpy - ay * bpx;
		cCROSSap = cx * apy - cy * apx;
		bCROSScp = bx * cpy - by * cpx;

		// Points on an edge count as inside, so a vertex touching the candidate also blocks it.
		return ((aCROSSbp >= 0) && (bCROSScp >= 0) && (cCROSSap >= 0));
	}
}
