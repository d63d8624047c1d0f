/*
 * Shows one of the four textures c0 to c3 matching the vidas count each frame; a vidas value
 * outside 0 to 3 leaves the last texture in place.
 */
using System;
using UnityEngine;

[Serializable]
public class LifeManager : MonoBehaviour
{
  public virtual void Start()
  {
  }
  
  int maxVidas;

  public int vidas;

  public Texture2D c0;

  public Texture2D c1;

  public Texture2D c2;

  public Texture2D c3;

  public LifeManager()
  {
    this.maxVidas = 3;
  }
  
  public virtual void Update()
  {
    if(this.vidas == 0)
    {
      this.guiTexture.texture = this.c0;
    }
    else
    {
      if(this.vidas == 1)
      {
        this.guiTexture.texture = this.c1;
      }
      else
      {
        if(this.vidas == 2)
        {
          this.guiTexture.texture = this.c2;
        }
        else
        {
          if(this.vidas == 3)
          {
            this.guiTexture.texture = this.c3;
          }
        }
      }
    }
  }
  
}
