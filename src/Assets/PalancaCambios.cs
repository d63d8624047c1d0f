/*
 * Toggles the palancaReversa flag and shows the matching forward or reverse texture on the Palanca
 * GUI element. Update skips everything while d.pause is set. Otherwise it toggles on joystick
 * button 15 and, depending on platform, on a touch ending over the element or a left-click on it.
 * The texture is set only on a toggle, so it keeps its scene value until the first one.
 */
using UnityEngine;

public class PalancaCambios : MonoBehaviour {
    
    public Texture2D texturaForward;
    public Texture2D texturaReverse;
    public GUITexture gTexture;
    public bool palancaReversa;

    public void Start()
    {
        gTexture = GameObject.Find("GUIElements/GameControls/TruckControl/Palanca").GetComponent("GUITexture") as GUITexture;
    }

    public void Update()
    {

        if (d.pause)
            return;

        // This check runs on every platform before the touch or mouse branch, so a joystick press
        // and a click in the same frame toggle twice and cancel out.
        if (Input.GetKeyDown(KeyCode.Joystick1Button15))
        {
            if (this.palancaReversa)
            {
                this.palancaReversa = false;
                gTexture.texture = this.texturaForward;
            }
            else
            {
                this.palancaReversa = true;
                gTexture.texture = this.texturaReverse;
            }
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WP8Player)
        {
            foreach (Touch touch in Input.touches)
            {

                // This fires when a touch ends over the element, not when it begins, and each
                // touch that ends there toggles once.
                if (gTexture.HitTest(touch.position) && touch.phase == TouchPhase.Ended)
                {
                    if (this.palancaReversa)
                    {
                        this.palancaReversa = false;
						gTexture.texture = this.texturaForward;
                    }
                    else
                    {
                        this.palancaReversa = true;
						gTexture.texture = this.texturaReverse;
                    }
                }
            }

        }
        else
        {

            if (Input.GetMouseButtonDown(0) && gTexture.HitTest(Input.mousePosition))
            {
                if (this.palancaReversa)
                {
                    this.palancaReversa = false;
						gTexture.texture = this.texturaForward;
                }
                else
                {
                    this.palancaReversa = true;
						gTexture.texture = this.texturaReverse;
                }
            }
        }
    }
}
