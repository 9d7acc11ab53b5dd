/*
 * Each frame, writes the current WindMaker.Wind() value with one decimal, so 2.35 shows as "2.4".
 * The arrow is mirrored (x scale -1) for positive wind and unmirrored otherwise.
 */
using UnityEngine;

public class WindDisplay : MonoBehaviour {
	
	public bool showBigVersion;
	
	float yPosBig = 25.0f;
	float yPosSmall = 28.69388f;

	public SpriteText speedText;
	public SpriteText windText;
	
	public GameObject windArrow;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		Vector3 threDTarget = transform.position;
		
		threDTarget.y = yPosSmall;
		
		if (showBigVersion)
	{
			threDTarget.y = yPosBig;
		}
		
		
		
		windText.Text = string.Empty+string.Format("{0:0.0}",WindMaker.Wind());
		
		
		if (WindMaker.Wind()>0) {
			windArrow.transform.localScale = new Vector3(-1,1,1);
		}else{
			windArrow.transform.localScale = new Vector3(1,1,1);
		}
		
		
	}
}
