/*
 * Opens a fixed external offer link when its GUI texture is touched on Android or iOS, or
 * left-clicked elsewhere; the texture is hidden from Start on.
 */
using System;
using UnityEngine;

[Serializable]
public class AppLiftAdvertiseButton : MonoBehaviour
{
  public virtual void Start()
  {
    this.guiTexture.enabled = false;
  }
  
  public virtual void Update()
  {
    if((Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer))
    {
      foreach (Touch touch in Input.touches)
      {
        if(this.guiTexture.HitTest(touch.position) && touch.phase == TouchPhase.Began)
        {
          // Only touches in the Began phase count, so a held finger opens the link once.
          Application.OpenURL("http://hitfox.go2cloud.org/aff_c?offer_id=OFFER_ID&aff_id=AFFILIATE_ID");
        }
      }
    }
    else
    {
      if((Input.GetMouseButtonDown(0) && this.guiTexture.HitTest(Input.mousePosition)))
      {
        Application.OpenURL("http://hitfox.go2cloud.org/aff_c?offer_id=OFFER_ID&aff_id=AFFILIATE_ID");
      }
    }
  }
  
}
