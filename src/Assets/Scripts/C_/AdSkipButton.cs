/*
 * Hides the ad shown by the scene's AdManager when this object's GUI texture is tapped or
 * left-clicked. The button is kept across scene loads.
 */
using System;
using UnityEngine;

[Serializable]
public class AdSkipButton : MonoBehaviour
{
  public virtual void Awake()
  {
    // Without this, loading a new scene would destroy the button while an ad may still be showing.
    DontDestroyOnLoad(this.transform.gameObject);
  }
  
  AdManager adManager;

  public virtual void Start()
  {
    // Looks up the AdManager once. An object with that name and component must exist when Start
    // runs, or Update fails.
    this.adManager = ((AdManager) GameObject.Find("AdManager").GetComponent(typeof(AdManager)));
  }
  
  public virtual void Update()
  {
    // Only a touch in its Began phase counts, so a held finger hides the ad just once.
    if(((Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) || Application.platform == RuntimePlatform.WP8Player))
    {
      foreach (Touch touch in Input.touches)
      {
        if(this.guiTexture.HitTest(touch.position) && touch.phase == TouchPhase.Began)
        {
          this.adManager.HideAd();
        }
      }
    }
    else
    {
      if((Input.GetMouseButtonDown(0) && this.guiTexture.HitTest(Input.mousePosition)))
      {
        this.adManager.HideAd();
      }
    }
  }
  
}
