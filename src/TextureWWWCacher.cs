/*
 * fetch downloads imgUrl only when bannerName differs from the name saved in PlayerPrefs. It
 * stores the image as PNG in persistent storage, then fills resultTexture from that file. If the
 * download fails, resultTexture becomes null.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class TextureWWWCacher : MonoBehaviour {

		private WWW web;

		public string 	imgUrl;

		public Texture2D	resultTexture;

	
		public string	cacheFile = "superbanner.png";
		
		private string  bannerCache_key="nt_current_banner_cache";
		private string 	imageFile = string.Empty;
		
		

		public IEnumerator fetch(){
			yield return fetch(imgUrl,-1,-1);
		}
	
		
		public IEnumerator fetch(string bannerName, int resX, int resY) 
		{
				
			imageFile = Application.persistentDataPath +"/supperbanner.png";
			
			// LoadImage resizes this zero-size texture to the size of the loaded image.
			resultTexture = new Texture2D(0, 0);
			
			string hasCachedKey = PlayerPrefs.GetString(bannerCache_key, string.Empty);
			
			if(bannerName != hasCachedKey)
				{
				Debug.Log("downloading image file "+imgUrl);
				 WWW web = new WWW(imgUrl);
				yield return web;
				
				if (web.error == null) 
				{
					// Re-encoding as PNG lets LoadImage read the cached file back whatever the
					// source format.
					byte[] image = web.texture.EncodeToPNG();
					File.WriteAllBytes(imageFile,image);
					
					// The name is saved only after the file write, so a failed download is retried
					// on the next fetch.
					PlayerPrefs.SetString(bannerCache_key,bannerName);
				}
				else
				{
					Debug.Log("error downloading image file:" + web.error);
					resultTexture = null;
				}
				
				}else
				{
					Debug.Log("loading directly from cache");
				}
				
				// Both the cache hit and a successful download read the same file.
				if (resultTexture != null)
				{
					byte[] loadedImage = File.ReadAllBytes(imageFile);
					resultTexture.LoadImage(loadedImage);
				}
			
			
			
			
			
		}
	
	
	
	// Update is called once per frame
	void Update () {
	
	}
}
