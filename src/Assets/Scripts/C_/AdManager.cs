/*
 * Persists across scenes, asks an ad server at start which ad to use, and on some level loads
 * shows either a full-screen image ad or a Unity Ads placement. DownloadAdvs runs once from Start
 * and leaves tipoPublicidad, hayAd, link and the texture for OnLevelWasLoaded, which counts level
 * scenes with contador and picks the ad type. ShowAd and HideAd pause and resume the game together
 * with Update, which copies d.pause into Time.timeScale every frame and opens link when the shown
 * ad is pressed.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class AdManager : MonoBehaviour
{
  public virtual void Awake()
  {
    DontDestroyOnLoad(this.transform.gameObject);
    this.guiTexture.enabled = false;
    // Countdown of level loads before the next ad: from 2, the first two level scenes only
    // decrement it, the third shows an ad and resets it to 1, so after that every second level
    // shows one.
    this.contador = 2;
    this.platform = "android";
  }
  
  public virtual void Start()
  {
    this.skipButton = GameObject.Find("AdSkipButton");
    // Resets audio, time scale and the pause flag before any ad is known; volante is still
    // unassigned here, which HideAd checks for.
    this.HideAd();
    this.StartCoroutine(this.DownloadAdvs());
    this.FullScreen();
  }
  
  public string link;

  string list_url;

  RotableGui volante;

  GameObject skipButton;

  public bool hayAd;

  public UnityAdsTest unityAdsTest;

  public virtual void FullScreen()
  {
    Rect inset = this.guiTexture.pixelInset;
    inset.width = Screen.width;
    inset.height = Screen.height;
    this.guiTexture.pixelInset = inset;
  }
  
  public virtual IEnumerator DownloadAdvs()
  {
    this.hayAd = false;
    this.list_url = "http://www.adserver.example/games/ptdeluxe/adv/index.php?game_id=" + this.gameId + "&platform=" + this.platform + "&get_ad=y";
    WWW download = new WWW(this.list_url);
    yield return download;
    // The response is either exactly unityads or @-separated fields giving type, image URL and
    // game URL, such as fija@<image>@<game>.
    if((download.isDone && download.text != string.Empty))
    {
      if(download.text == "unityads")
      {
        this.tipoPublicidad = "unityads";
      }
      else
      {
        string[] adPart = download.text.Split('@');
        string adType = adPart[0];
        if(adType == "fija")
        {
          this.tipoPublicidad = "fija";
          string imgLink = adPart[1];
          string gameLink = adPart[2];
          WWW imgDownload = new WWW(imgLink);
          yield return imgDownload;
          if(imgDownload.isDone)
          {
            this.guiTexture.texture = imgDownload.texture;
            this.link = gameLink;
            this.hayAd = true;
          }
        }
      }
    }
  }
  
  public virtual void ShowAd()
  {
    this.guiTexture.enabled = true;
    AudioListener.volume = 0;
    this.skipButton.SetActive(true);
    this.volante.enabled = false;
    d.pause = true;
    Time.timeScale = 0;
  }
  
  public virtual void HideAd()
  {
    this.guiTexture.enabled = false;
    AudioListener.volume = 1;
    this.skipButton.SetActive(false);
    d.pause = false;
    Time.timeScale = 1;
    if(this.volante)
    {
      this.volante.enabled = true;
    }
  }
  
  public virtual void OnLevelWasLoaded()
  {
    string[] levelName = Application.loadedLevelName.Split('_');
    if(levelName[0] == "level" && Application.platform != RuntimePlatform.WP8Player)
    {
      if(this.contador == 0)
      {
        // Falls back to Unity Ads whenever no fixed ad finished downloading, including an empty or
        // unrecognised server response.
        if(this.tipoPublicidad == "unityads" || !this.hayAd)
        {
          this.unityAdsTest.MostrarPublicidad();
        }
        else if(this.tipoPublicidad == "fija")
        {
          this.volante = (RotableGui) GameObject.Find("Volante").GetComponent(typeof(RotableGui));
          this.ShowAd();
          Time.timeScale = 0;
        }
        this.contador = 1;
      }
      else
      {
        this.contador--;
      }
    }
  }
  
  public virtual void Update()
  {
    // timeScale follows d.pause every frame, so pausing must go through d.pause; a direct
    // timeScale change is overwritten next frame.
    if(d.pause)
    {
      Time.timeScale = 0;
    }
    else
    {
      Time.timeScale = 1;
    }
    if(!this.guiTexture.enabled)
    {
      return;
    }
    if((Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer))
    {
      foreach (Touch touch in Input.touches)
      {
        if(this.guiTexture.HitTest(touch.position) && touch.phase == TouchPhase.Began)
        {
          // Touch and mouse y count up from the bottom, so presses in the top 65 pixels are
          // skipped: on an 800-pixel screen a tap at y 750 gives 50 and opens nothing.
          if(!(Screen.height - touch.position.y <= 65))
          {
            Application.OpenURL(this.link);
          }
        }
      }
    }
    else
    {
      if(Input.GetMouseButtonDown(0))
      {
        if(!(Screen.height - Input.mousePosition.y <= 65) && this.guiTexture.HitTest(Input.mousePosition))
        {
          Application.OpenURL(this.link);
        }
      }
    }
  }

  int contador;

  public string gameId;

  public string platform;

  public string tipoPublicidad;
}
