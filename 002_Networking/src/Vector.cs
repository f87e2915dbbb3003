/*
 * A serializable three-float vector that converts to and from Unity's Vector3 and supplies basic
 * arithmetic. Every operator and Zero return a new instance, leaving the operands unchanged.
 */
using System;

using UnityEngine;

[Serializable]
public class Vector
{
	public float X { get; set; }

	public float Y { get; set; }

	public float Z { get; set; }

	public Vector(float x, float y, float z)
	{
		X = x;
		Y = y;
		Z = z;
	}
	
	public Vector(Vector3 v)
	{
		X = v.x;
		Y = v.y;
		Z = v.z;
	}

	public Vector()
	{ }

	public static Vector Zero { get { return new Vector(0.0f, 0.0f, 0.0f); } }

	public Vector3 ToVector3()
	{
		return new Vector3(this.X, this.Y, this.Z);
	}

	public static Vector operator -(Vector a)
	{
		return new Vector(-a.X, -a.Y, -a.Z);
	}

	public static Vector operator -(Vector a, Vector b)
	{
		return new Vector(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
	}

	public static Vector operator +(Vector a, Vector b)
	{
		return new Vector(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
	}

	/// <summary>
	/// Scalar multiplication is defined only with the scalar on the left, and division only with it
	/// on the right.
	/// </summary>
	public static Vector operator *(float d, Vector a)
	{
		return new Vector(a.X * d, a.Y * d, a.Z * d);
	}

	public static Vector operator /(Vector a, float d)
	{
		return new Vector(a.X / d, a.Y / d, a.Z / d);
	}
}
