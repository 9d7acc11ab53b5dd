/*
 * Models one cubic Bezier section in 2D by turning its four control points into power-basis
 * coefficients, so any point is a polynomial in t. YFromX treats the curve as a function of x and
 * finds t by bisection. DerivativeFromX builds a finite-difference slope on top of YFromX.
 */
using UnityEngine;

public class Bezier
{
	private Bezier BeforeStart;
	private Bezier AfterEnd;
	
	private Vector2 startPoint;
	private Vector2 startControl;
	private Vector2 endControl;
	private Vector2 endPoint;
	
	private Vector2 a;
	private Vector2 b;
	private Vector2 c;
	private Vector2 d;
	
	public Bezier(Vector2 startPoint, Vector2 startControl, Vector2 endControl, Vector2 endPoint)
	{
		this.startPoint = startPoint;
		this.startControl = startControl;
		this.endControl = endControl;
		this.endPoint = endPoint;
		CalculateABCD();
	}

	public void ConnectBeforeStart(Bezier BeforeStart) 
	{
		this.BeforeStart = BeforeStart;
	}
	public void ConnectAfterEnd(Bezier AfterEnd)
	{
		this.AfterEnd = AfterEnd;
	}
	public void CalculateABCD()
	{
		// Power-basis form of the control points: for example, points (0,0), (1,0), (2,0), (3,0)
		// give c=(3,0), b=(0,0) and a=(0,0), so x(t)=3t.
		c = new Vector2(3f*(startControl.x - startPoint.x), 3f*(startControl.y - startPoint.y));
		b = new Vector2(3f*(endControl.x - startControl.x) - c.x, 3f*(endControl.y - startControl.y) - c.y);
		a = new Vector2(endPoint.x - startPoint.x - c.x - b.x, endPoint.y - startPoint.y - c.y - b.y);
		d = new Vector2(startPoint.x, startPoint.y);
	}
	
	// B(t) = at^3 + bt^2 + ct + d
	public float YFromX(float x) { return YFromX(x, 0.01f); }
	public float YFromX(float x, float precicion)
	{
		if(x <= startPoint.x)
			return startPoint.y;
		if(x >= endPoint.x)
			return endPoint.y;
		float tmin = 0f;
		float t = 0.5f;
		float tmax = 1;
 		Vector2 point = Vector2FromT(t);
		uint iteration = 0;
		// Bisection on t assumes x rises with t. After 101 steps the current point's y is returned
		// even if it is not yet within the precision.
		while(Mathf.Abs(x - point.x) > precicion)
		{
			if(point.x < x)
			{
				tmin = t;
				t += (tmax - t)/2;
			}
			else if(point.x > x)
			{
				tmax = t;
				t -= (t - tmin)/2;
			}
			point = Vector2FromT(t);
			iteration ++;
			if(iteration > 100)
				return point.y;
		}
		return point.y;
	}
	public float DerivativeFromX(float x)
	{
		// Central difference over a two-unit span, clamped to the ends of the section.
		float x0 = x - 1f;
		float x1 = x + 1f;
		if (x0 < startPoint.x)
			x0 = startPoint.x;
		if(x1 > endPoint.x)
			x1 = endPoint.x;
		// Near an end the span shrinks; for example, x half a unit past the start gives a 1.5-unit
		// span.
		return (YFromX(x1) - YFromX(x0))/(x1 - x0);
	}
	private Vector2 Vector2FromT(float t)
	{
		float t2 = t * t;
		float t3 = t2 * t;
		return new Vector2(a.x*t3 + b.x*t2 + c.x*t + d.x, a.y*t3 + b.y*t2 + c.y*t + d.y);
	}
	
	private float Length()
	{
		return Length(30);
	}
	private float Length(uint segments)
	{
		float LENGTH = 0;
		Vector2 point = new Vector2(startPoint.x, startPoint.y);
		// Sums straight chords between evenly spaced t values, which approximates the arc length
		// from below.
		for(int i = 1; i <= segments; i ++)
		{
			Vector2 newpoint = Vector2FromT((float)i/segments);
			float dx = newpoint.x - point.x, dy = newpoint.y - point.y;
			LENGTH += Mathf.Sqrt(dx*dx + dy*dy);
			point = new Vector2(newpoint.x, newpoint.y);
		}
		return LENGTH;
	}
}
