/*
 * Starts the purchase of the "unlocklevels" product when this GUI texture is tapped or
 * left-clicked. Input is ignored while d.pause is set.
 */
using System;
using UnityEngine;

[Serializable]
public class BotonDesbloquearNiveles : MonoBehaviour
{
  /// <summary>
  /// Must be assigned in the Inspector, because Update calls it without a null check.
  /// </summary>
  public UnibillComprar unibillComprar;

  public virtual void Update()
  {
    if(d.pause)
    {
      return;
    }
    if(((Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) || Application.platform == RuntimePlatform.WP8Player))
    {
      foreach (Touch touch in Input.touches)
      {
        // Each new touch on the texture calls Comprar, so two fingers landing in one frame call it
        // twice.
        if(this.guiTexture.HitTest(touch.position) && touch.phase == TouchPhase.Began)
        {
          this.unibillComprar.Comprar("unlocklevels");
        }
      }
    }
    else
    {
      if((Input.GetMouseButtonDown(0) && this.guiTexture.HitTest(Input.mousePosition)))
      {
        this.unibillComprar.Comprar("unlocklevels");
      }
    }
  }
  
}
