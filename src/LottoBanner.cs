/*
 * Shows a clickable promotional banner whose texture, link and name come from an NTBannerFetcher
 * in the scene. initFetcher starts the fetch coroutine. trySettingBanner later copies the
 * downloaded texture, link URL and name onto the renderer and web button. Update hides the
 * renderer until a texture has been applied. A pointer delegate darkens the banner while it is
 * pressed.
 */
using UnityEngine;
using System.Collections;

public class LottoBanner : SingletonSpawner {

	public UIBtnWWW webButton;
	public Renderer lottoRenderer;
	
	NTBannerFetcher fetcher;
	
	public bool doDebugSwitch;
	
	/// <summary>
	/// Starts true so the renderer stays hidden until trySettingBanner succeeds; Update reads it
	/// every frame.
	/// </summary>
	public bool hasNoTexture = true;
	
	bool isPressingLotto = false;
	
	public void setTexture(Texture2D lottoTexture) {
		lottoRenderer.material.mainTexture = lottoTexture;
	}
	
	public void setUrlToButton(string url) {
		webButton.URL = url;
	}
	
	/// <summary>
	/// Returns the fetcher's enumerator without running it, so the caller must pass it to
	/// StartCoroutine or yield it. The lookup happens after spawn().
	/// </summary>
	public IEnumerator initFetcher() {
		
		
		spawn();
		
		fetcher = FindObjectOfType(typeof(NTBannerFetcher)) as NTBannerFetcher;
		return fetcher.StartFetcher();
	}
	
	public bool shouldTryBanner() {
		if (fetcher==null) {
			return false;
		}
		return fetcher.shouldShowBanner();
	}
	
	/// <summary>
	/// Clears hasNoTexture first, so a failed attempt hides a banner that was shown before.
	/// </summary>
	public bool trySettingBanner() {
		hasNoTexture = true;
		
		if (fetcher==null) {
			fetcher = FindObjectOfType(typeof(NTBannerFetcher)) as NTBannerFetcher;	
		}
		
		
		if ( fetcher!=null ) {
			
			Texture2D lottoTexture = fetcher.getBanner();
			
			if (lottoTexture!=null) {
				setUrlToButton(fetcher.banner_link_url);
				setTexture(lottoTexture);
				webButton.name = fetcher.banner_name;
				hasNoTexture = false;
				return true;
			}
		}
		return false;
		
	}
	
	void ValDelegate (ref POINTER_INFO ptr )
	{
		// Entered control PRESS
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS )
		{
			// Color.gray is (0.5, 0.5, 0.5, 1), so scaling by 0.75 gives 0.375 per channel but
			// also drops alpha to 0.75; the next line restores full opacity.
			Color c = Color.gray*0.75f;
			c.a = 1.0f;
			lottoRenderer.material.color = c;
		}
		
		// Exited control, scrolled for sure
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF )
		{
			lottoRenderer.material.color = Color.gray;
		}
		
	}
	
	
	
	void Start()
	{
		webButton.AddInputDelegate( ValDelegate ) ;
	}
	
	public void onPress() {
		
		isPressingLotto = true;
		
	}
	
	void Update () {
		
		// One-shot trigger that is set from the inspector; it is cleared right after use so the
		// banner is retried only once.
		if (doDebugSwitch) {
			trySettingBanner();
			doDebugSwitch=false;
		}
		
		lottoRenderer.enabled = !hasNoTexture;

	}
}
