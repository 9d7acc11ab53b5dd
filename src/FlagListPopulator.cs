/*
 * Fills the scroll list on this object with 19 flag items, numbered 0 to 18, and each item carries
 * its SuperFlag as Data. Clicking a flag sends its index to playerBox and moves the highlight to
 * that flag.
 */
using UnityEngine;

using Ani;

public class FlagListPopulator : MonoBehaviour {
	
	private UIScrollList flagList;
	
	public UIListItem flagFab;

	public PlayerBoxScript playerBox;
	private void MyDelegate(IUIObject obj)
	{
		int flagIndex= ((SuperFlag) ((IEZDragDrop) obj).Data).currentCountry;
		
		Debug.Log("heeeia click FLAG "+flagIndex);
		
		playerBox.updateSelectedPlayersFlag(flagIndex);
		
		// Every flag is cleared before the clicked one is set, so only one flag stays highlighted.
		turnOffAllGlow();
		((SuperFlag) ((IEZDragDrop) obj).Data).isSelectedCountry = true;
		
	}
	
	
	public void turnOffAllGlow()
	{
		for(int i=0;i<flagList.Count;i++)
		{
			IUIListObject item = flagList.GetItem(i);
			((SuperFlag) ((IEZDragDrop) item).Data).isSelectedCountry = false;
		}
	}
	
	void Start () 
	{
		// This must be set before turnOffAllGlow is called, because that method reads flagList.
		flagList = GetComponent<UIScrollList>();
	
		for (int i = 0; i <19; i++)
		{
			UIListItem button = Instantiate(flagFab) as UIListItem;
			
			SuperFlag sf = button.GetComponent<SuperFlag>();
			sf.currentCountry  = i;
			
			button.Data = sf;
			
			button.SetValueChangedDelegate(MyDelegate);
					
			flagList.AddItem(button);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
