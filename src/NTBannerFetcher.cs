/*
 * Downloads a JSON description of a campaign banner and then its image, keeping both for
 * LottoBanner to read. StartFetcher reads "kampanjebanner" into showBanner. When that flag is
 * true, it reads "imgurl", "url" and "navn" from the "data" object. It then waits for a
 * TextureWWWCacher on the same GameObject to load the image at 512x256. getBanner returns the
 * texture only after that load has produced a result.
 */
using UnityEngine;
using System.Collections;

public class NTBannerFetcher : MonoBehaviour 
{
	
	
	public string banner_name;
	public string banner_link_url;
	public string banner_info_url;
	
	/// <summary>
	/// Stays at its previous value when the request fails or the JSON lacks the key.
	/// </summary>
	bool showBanner;
	
	TextureWWWCacher wwwTexCacher;
	
	bool gotBanner;
	public bool autoStart;
	
	
	public bool shouldShowBanner() {
		return showBanner;
	}
	
	
    void Start()
    {
		if (autoStart) {
			StartCoroutine(StartFetcher());	
		}
		
    }
	
	
	public IEnumerator StartFetcher() {
	
		// Keeps the fetcher and its cached texture alive across scene loads.
		DontDestroyOnLoad(gameObject);
		
		// Reset so getBanner returns null while a new fetch is running.
		gotBanner =false;
		
		// Requires a TextureWWWCacher component on this GameObject; without one, the later image
		// fetch dereferences null.
		wwwTexCacher = GetComponent<TextureWWWCacher>();
		
		WWW web = new WWW(banner_info_url);
                              
        yield return web;

        if (web.error != null)
        {
            // nothing!
        }
        else
        {
            Debug.Log(web.text);
            JSONObject json = new JSONObject(web.text);
            if (json)
            {
                JSONObject kampBanner = JSONUtil.getObjectFromKey(json, "kampanjebanner");
                if (kampBanner != null)
                {
                    showBanner = kampBanner.b;

                    if (showBanner)
                    {
                        JSONObject data = JSONUtil.getObjectFromKey(json, "data");

                        if (data != null)
                        {
                            JSONObject imgJson = JSONUtil.getObjectFromKey(data, "imgurl");
                            JSONObject urlJson = JSONUtil.getObjectFromKey(data, "url");
                            JSONObject bNameJson = JSONUtil.getObjectFromKey(data, "navn");

                            if (imgJson != null && urlJson != null && bNameJson != null)
                            {


                                // Removes every backslash, so an escaped value such as "a\/b"
                                // becomes "a/b".
                                string imgUrl = imgJson.str.Replace("\\", "");
                                banner_link_url = urlJson.str.Replace("\\", "");
                                banner_name = bNameJson.str;

                                Debug.Log(imgUrl + " ... " + banner_link_url + " ... " + banner_name);

								wwwTexCacher.imgUrl = imgUrl;
								// Waits for the image download to finish before checking
								// resultTexture.
								yield return StartCoroutine(wwwTexCacher.fetch(banner_name,512,256));
								
								if (wwwTexCacher.resultTexture!=null) {
									Debug.Log("we now have our texture");
									gotBanner = true;	
								}
                            }
                        }
                    }
                }
            }
        }
    }
	
	public Texture2D getBanner() {
		if(gotBanner) {
			return wwwTexCacher.resultTexture;
		}return null;
	}
    // Update is called once per frame
    void Update()
    {
    }
}
