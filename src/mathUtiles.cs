/*
 * Extension helpers for Unity Rect and Texture: scaling a rect's position and size by one factor,
 * a rect from texture size, corner points, full containment, and an overlap test made from
 * corner-in-rect checks.
 */
using UnityEngine;

 public static class mathUtiles
 {
   
    public static Rect Scale(this Rect bounds, float sval)
    {
        Rect nR = bounds;
        nR.x *= sval;
        nR.y *= sval;
        nR.width *= sval;
        nR.height *= sval;
        return nR;
    }
	
	public static Rect bounds(this Texture tex)
	{
		return new Rect(0,0,tex.width,tex.height);
	}
	
	
	public static bool Contains(this Rect r1, Rect r2)
	{
		// Edges are inclusive: r1 (0,0,10,10) contains r2 (2,2,8,8), since 2 + 8 = 10 is not above
		// xMax.
		if(r2.x < r1.x || r2.y < r1.y || r2.width + r2.x > r1.xMax || r2.height + r2.y > r1.yMax){
			return false;
		}
		
		return true;
	}
	
	public static Vector2 TopLeft(this Rect rect)
	{
	    return new Vector2(rect.xMin, rect.yMin);
	}

	public static Vector2 TopRight(this Rect rect)
	{
	    return new Vector2(rect.xMax, rect.yMin);
	}
	
	public static Vector2 buttomRight(this Rect rect)
	{
		 return new Vector2(rect.xMax, rect.yMax);
	}
	
	public static Vector2 buttomLeft(this Rect rect)
	{
		 return new Vector2(rect.xMin, rect.yMax);
	}
	
	public static bool Collide(this Rect r1,Rect r2)
	{
		// These calls use Rect's own point test, so the result is true when any corner of either
		// rect lies inside the other.
		return r1.Contains(r2.TopLeft()) ||
			r1.Contains(r2.buttomRight()) ||
			r1.Contains(r2.TopRight()) ||
			r1.Contains(r2.buttomLeft()) ||
			r2.Contains(r1.TopLeft()) ||
			r2.Contains(r1.buttomRight()) ||
			r2.Contains(r1.TopRight()) ||
			r2.Contains(r1.buttomLeft());
	}
 }
