/*
 * Keeps its object alive across scene loads and, when its GUI texture is tapped on Android or iOS
 * or clicked elsewhere, opens the link currently held by the AdManager object.
 */
using System;
using UnityEngine;

[Serializable]
public class AdDownloadButton : MonoBehaviour
{
  public virtual void Awake()
  {
    DontDestroyOnLoad(this.transform.gameObject);
  }
  
  string link;

  public virtual void Update()
  {
    if((Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer))
    {
      foreach (Touch touch in Input.touches)
      {
        if(this.guiTexture.HitTest(touch.position) && touch.phase == TouchPhase.Began)
        {
          // Reads the link at tap time rather than caching it, so a link set later by the ad
          // download is picked up.
          this.link = ((AdManager) GameObject.Find("AdManager").GetComponent(typeof(AdManager))).link;
          Application.OpenURL(this.link);
        }
      }
    }
    else
    {
      if((Input.GetMouseButtonDown(0) && this.guiTexture.HitTest(Input.mousePosition)))
      {
        this.link = ((AdManager) GameObject.Find("AdManager").GetComponent(typeof(AdManager))).link;
        Application.OpenURL(this.link);
      }
    }
  }
  
}
