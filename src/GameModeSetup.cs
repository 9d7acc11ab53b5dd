using UnityEngine;
using Ani;
public class GameModeSetup : MonoBehaviour
{
	public PlayerBoxScript playerBox;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void setEasyMode()
	{
		// Both modes set the static flag and then add the first player.
		JumperInterfaceInterface.easyMode = true;
		playerBox.addInitialPlayer();
	}
	
	
	public void setNormalMode()
	{
		JumperInterfaceInterface.easyMode = false;
		playerBox.addInitialPlayer();
	}
	
}
