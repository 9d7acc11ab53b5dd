using UnityEngine;

/** Vikersundbakken, med alle konstanter og pre-kalkulerte verdier.
 */
public class VikersundBakkekurve
{
	public Bezier ae1;
	public Bezier e1e2;
	public Bezier e2t;
	public Bezier t2p165;
	public Bezier p165k195;
	public Bezier k195u;
	public Bezier uEnd;
	public float[] precalcLength;
	
	public float hInrun = 65.14f;
	public float wInrun = 114.42f;
	public float hJump = 2f; // Takeoff
	public float wE1 = 59.05f;
	public float wE2 = 106.59f;
	public float wP165 = 258.33f;
	public float hP165 = 83.14f;
	public float wK195 = 282.42f;
	public float hK195 = 100.86f;
	public float wU = 361.13f;
	public float hU = 135f;
	public float wEnd = 469.17f;
	
	/// <summary>
	/// The profile runs from x = 0 at the top of the inrun; heights grow downward, so y is a drop,
	/// not an elevation.
	/// </summary>
	public VikersundBakkekurve()
	{
		Vector2 a0 = new Vector2(0, 0);
		Vector2 a1 = new Vector2(wE1, (wE1) * Mathf.Tan(Mathf.PI * (36) / 180f));
		Vector2 a2 = new Vector2(wE1 + 20, (wE1 + 20) * Mathf.Tan(Mathf.PI * (36) / 180f));
		Vector2 e1 = new Vector2(wE2, hInrun - (wInrun - wE2) * Mathf.Tan(Mathf.PI * (10.8f) / 180f));
		Vector2 e0 = new Vector2(wE2 - 15, hInrun - (wInrun - (wE2 - 15)) * Mathf.Tan(Mathf.PI * (10.8f) / 180f));
		Vector2 t1 = new Vector2(wInrun, hInrun);
		// The flight curve starts hJump (2) above the takeoff edge, leaving a step between inrun
		// and landing slope.
		Vector2 t0 = new Vector2(wInrun, hInrun + hJump);
		Vector2 t2 = new Vector2(wInrun + 35, hInrun + hJump + 35 * Mathf.Tan(Mathf.PI * (11f) / 180f));
		Vector2 p1 = new Vector2(wP165, hInrun + hP165);
		Vector2 p0 = new Vector2(wP165 - 10, hInrun + hP165 - 10 * Mathf.Tan(Mathf.PI * (38f) / 180f));
		Vector2 p2 = new Vector2(wP165 + 5, hInrun + hP165 + 5 * Mathf.Tan(Mathf.PI * (38f) / 180f));
		Vector2 k1 = new Vector2(wK195, hInrun + hK195);
		Vector2 k0 = new Vector2(wK195 - 5, hInrun + hK195 - 5 * Mathf.Tan(Mathf.PI * (35f) / 180f));
		Vector2 k2 = new Vector2(wK195 + 5, hInrun + hK195 + 5 * Mathf.Tan(Mathf.PI * (35f) / 180f));
		Vector2 u1 = new Vector2(wU, hInrun + hU);
		Vector2 u0 = new Vector2(wU - 30, hInrun + hU);
		Vector2 u2 = new Vector2(wU + 80, hInrun + hU);
		Vector2 end1 = new Vector2(wEnd, hInrun + hU - 3);
		Vector2 end0 = new Vector2(wEnd - 5, hInrun + hU - 3);
		
		// Repeated end points make these segments straight lines.
		ae1 = new Bezier(a0, a0, a1, a1);
		e1e2 = new Bezier(a1, a2, e0, e1);
		e2t = new Bezier(e1, e1, t1, t1);
		t2p165 = new Bezier(t0, t2, p0, p1);
		p165k195 = new Bezier(p1, p2, k0, k1);
		k195u = new Bezier(k1, k2, u0, u1);
		uEnd = new Bezier(u1, u2, end0, end1);
		// Segment e2t is not linked into the chain; YFromX reaches it only by the x range.
		ae1.ConnectAfterEnd(e1e2);
		e1e2.ConnectBeforeStart(ae1);
		e1e2.ConnectAfterEnd(t2p165);
		t2p165.ConnectBeforeStart(e1e2);
		t2p165.ConnectAfterEnd(p165k195);
		p165k195.ConnectBeforeStart(t2p165);
		p165k195.ConnectAfterEnd(k195u);
		k195u.ConnectBeforeStart(p165k195);
		k195u.ConnectAfterEnd(uEnd);
		uEnd.ConnectBeforeStart(k195u);
		// Holds 800 half-metre steps from wInrun; filling runs to wU + 20, about 534 entries.
		precalcLength = new float[800];
		PrecalcLengthFromX();
	}
	
	/** Henter Y-verdi for et oppgitt X-punkt. */
	public float YFromX(float x)
	{
		if(x<wE1)
		{
			return ae1.YFromX(x);
		}
		else if(x<wE2)
		{
			return e1e2.YFromX(x);
		}
		else if(x<wInrun)
		{
			return e2t.YFromX(x);
		}
		else if(x<wP165)
		{
			return t2p165.YFromX(x);
		}
		else if(x<wK195)
		{
			return p165k195.YFromX(x);
		}
		else if(x<wU)
		{
			return k195u.YFromX(x);
		}
		else if(x<wEnd)
		{
			return uEnd.YFromX (x);
		}
		// Beyond wEnd the height falls back to 0.
		return 0f;
	}

	/** Henter dy/dx for et oppgitt X-punkt. */
	public float DerivativeFromX(float x)
	{
		if(x<0)
		{
			return 0;
		}
		else if(x<wE1)
		{
			return ae1.DerivativeFromX(x);
		}
		else if(x<wE2)
		{
			return e1e2.DerivativeFromX(x);
		}
		else if(x<wInrun)
		{
			return e2t.DerivativeFromX(x);
		}
		else if(x<wP165)
		{
			return t2p165.DerivativeFromX(x);
		}
		else if(x<wK195)
		{
			return p165k195.DerivativeFromX(x);
		}
		else if(x<wU)
		{
			return k195u.DerivativeFromX(x);
		}
		else if(x<wEnd)
		{
			return uEnd.DerivativeFromX(x);
		}
		return 0f;
	}
	
	/** Henter vinkel for bakketverrsnitt i grader for et oppgitt X-punkt for SKIER.*/
	public float AngleForSkisDegrees(float x)
	{
		// Sampled from 1 behind to 3 ahead, so the skis match the coming slope rather than the
		// exact point.
		Vector2 p0 = new Vector2(x - 1, YFromX(x - 1));
		Vector2 p1 = new Vector2(x + 3, YFromX(x + 3));
		return - Mathf.Atan2(p1.y-p0.y, p1.x-p0.x) * 180f / Mathf.PI;
	}
	
	/** Henter vinkel for bakketverrsnitt i grader for et oppgitt X-punkt for KROPP.*/
	public float AngleFromXInDegrees(float x)
	{
		return -Mathf.Atan(DerivativeFromX(x)) * 180f / Mathf.PI;
	}

	/** Henter punktlengde på kurven i en oppgitt X-posisjon.
	 * Raskstegsmetoden med oppslagstabell benyttes. */
	public float LengthFromX(float x)
	{
		// x on the inrun, before the takeoff, gives 0; x past about wInrun + 400 overruns the table.
		if(x<wInrun)
		{
			return 0;
		}
		// Index is twice the distance past the takeoff, rounded. Example: x = 124.42 gives index
		// 20.
		return precalcLength[(int)Mathf.Round((x-wInrun)*2)];
	}
	
	/** Beregner verdier til oppslagstabell. */
	public void PrecalcLengthFromX()
	{
		float pos=0;
		// Starts from the raised flight start so the first step measures from there.
		float yLast=hInrun+hJump; // wInrun
		float dx=0.5f;
		float xMax=wU+20;
        // A float step of 0.5 is exact in binary, so the rounded index hits each slot once.
        for (float x = wInrun; x < xMax; x += dx)
		{
			precalcLength[(int)Mathf.Round(2 * (x - wInrun))]=pos;
			float y = YFromX(x);
			pos+=Mathf.Sqrt((y-yLast)*(y-yLast)+dx*dx);
			yLast=y;
		}
	}
	
	/** Henter punktlengde på kurven i en oppgitt X-posisjon.
	 * Fininndelingsmetoden verifiseres. */
	public float LengthFromXSlow(float x)
	{
		float pos=0;
		float yLast=hInrun+hJump; // wInrun
		// Steps of 1 instead of 0.5, so results differ slightly from LengthFromX.
		for(float xx=wInrun;xx<x;xx+=1)
		{
			float y = YFromX(xx);
			pos+=Mathf.Sqrt((y-yLast)*(y-yLast)+1);
			yLast=y;
		}
		return pos;
	}
	
	/** Gitt posisjon i bakketverrsnitt (x og y), finner høyden over bakken. */
	public float HeightAboveCurve(float x, float y)
	// y == y-absolutt - YFromX(x)
	{
		// Added, not subtracted, because the given y is measured in the opposite sense from
		// YFromX.
		return y + YFromX(x);
	}
}
