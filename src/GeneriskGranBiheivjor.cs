/*
 * Each instance takes its phase from the shared Kamerakontroll flag and then flips it, so
 * instances alternate. While visible, it turns toward the camera on every other FixedUpdate.
 */
using UnityEngine;

public class GeneriskGranBiheivjor : MonoBehaviour 
{
	public Renderer trend;

	private bool annakvar;

	private void Start()
	{
		 annakvar = Kamerakontroll.annakvar;
		 Kamerakontroll.annakvar = !Kamerakontroll.annakvar;
	}

	private void FixedUpdate()
	{
		if(trend.isVisible)
		{
			if(annakvar)
			{
				Vector3 pos = Camera.main.transform.position;
				// Keeps the rotation horizontal.
				pos.y = transform.position.y;
				transform.LookAt(pos);
			}
			annakvar = !annakvar;
		}
	}
}
