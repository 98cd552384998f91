/*
 * Shows one bonus picture full screen as an NGUI sprite, with an IMGUI overlay of back and zoom
 * buttons. Start records the background sprite's transform and marks the picture locked (Dark)
 * unless a per-user unlock key exists or Unlocked is set. It then deactivates its own object.
 * Press opens the picture: LoadBig points the shared reference atlas at this bonus's atlas, fades
 * the overlay in and hides the objects tagged SpritesBonus, while BonusPositions hides the other
 * images' GUI. The back button fades the overlay out, and CompleteHide restores the hidden objects
 * and the background atlas. FullScreen, HideGUI and DrawSmall are the shared state that gates
 * OnGUI.
 */
using System;
using System.Collections;
using UnityEngine;

public class BonusImage : MonoBehaviour
{
       /// <summary>
       /// Receives ActiveFullScreen and DeactivateFullScreen, which hide or restore the GUI of the
       /// other bonus images while this one is open.
       /// </summary>
       public BonusPositions BonusPositionController;
       /// <summary>
       /// Start replaces all three button textures with HD versions from Resources when the screen
       /// is wider than 1800 pixels.
       /// </summary>
       public Texture2D  BotonVolver;
       public Texture2D  BotonZoomOut;
       public Texture2D  BotonZoomIn;
       
       private Texture2D  Big;		
       public GUIStyle Style;
       public int Index;
       /// <summary>
       /// True when the picture is locked, in which case Press refuses to open it; set once in
       /// Start.
       /// </summary>
       [HideInInspector]
       public bool Dark = false;
       /// <summary>
       /// Set by Press before the atlas has loaded and cleared only by CompleteHide after the
       /// fade-out, so it stays true through both fades.
       /// </summary>
       [HideInInspector]
       public bool FullScreen = false;
       /// <summary>
       /// BonusPositions.ActiveFullScreen sets this on six images; Press and LoadBig clear it again
       /// on the image being opened, so only that image keeps drawing.
       /// </summary>
       [HideInInspector]
       public bool HideGUI = false;
       /// <summary>
       /// Rescaled once in Start by screen width; the worked example is there.
       /// </summary>
       public Rect SmallRect = new Rect(0.0f, 0.0f, 0.0f, 0.0f);
       /// <summary>
       /// Shown by ShowText once the fade-in completes, and hidden while zoomed in or closing.
       /// </summary>
       public GameObject[] Activables;
       public bool ZoomEnabled = false;
       /// <summary>
       /// Only ever assigned 1 or 1.5f, both exactly representable, so the == 1.5f tests in OnGUI
       /// match reliably.
       /// </summary>
       private float ZoomScale = 1f;
       private Vector2 DeltaDrag;
	   private Vector2 DragVector;
       private bool DrawSmall = true;
       
       /// <summary>
       /// Alpha applied to the whole overlay; it starts at 0 and is driven by the iTween fades.
       /// </summary>
       private float FullImageAlpha = 0;
       private float yAxisSmallImagePosition = 0;
       public bool Unlocked;
		
		
       /// <summary>
       /// Every object tagged SpritesBonus, collected once in Start and hidden while a picture is
       /// open.
       /// </summary>
       private GameObject[] Sprites;
       /// <summary>
       /// NGUI reference atlas whose replacement is switched between this bonus's atlas and the
       /// FondoBonus atlas; sprites that use it draw from whichever atlas is current.
       /// </summary>
       public UIAtlas ReferenceAtlas;
       public UISprite BackgroundSprite;
       public UIDragObject DragPlane;
       /// <summary>
       /// Captured in Start so that every zoom-out and close can return to them; only
       /// StartPosition.x is reused, and y and z are reset to 0.
       /// </summary>
       private Vector3 StartScale;
       private Vector3 StartPosition;
		
       void Start ()
       {
			
           // Must run before anything scales or moves the sprite, because every reset path
           // restores these values.
           StartScale = BackgroundSprite.transform.localScale;
           StartPosition = BackgroundSprite.transform.position;
			
           DrawSmall = true;
           // The key joins the current user with the index, e.g. Index 3 gives user +
           // "BonusImage3"; SpriteBonus checks the same key for its thumbnail.
           if (PlayerPrefs.HasKey(GameSaveSystem.GetCurrentUser()+"BonusImage" + Index.ToString ()) || Unlocked)
           {
               Dark = false;
           }
           else
           {
               Dark = true;
           }
           DragVector =  new Vector2(0.0f,0.2f);
			
			// Wider than 960 shifts the rect by (50,100); 480 or narrower halves everything, e.g.
			// (100,200,300,150) becomes (50,100,150,75); widths from 481 to 960 keep the inspector
			// values.
			if (Screen.width > 960)
           {
               SmallRect = new Rect(SmallRect.x + 50, SmallRect.y + 100, SmallRect.width, SmallRect.height);
           }
           else if (Screen.width <= 480)
           {
               SmallRect = new Rect((SmallRect.x*0.5f), (SmallRect.y*0.5f), SmallRect.width*0.5f,SmallRect.height*0.5f);
           }
			
			

           // The tag lookup returns only active objects, so these must be active when Start runs.
           Sprites = GameObject.FindGameObjectsWithTag("SpritesBonus");
			
           if (Screen.width > 1800)
           {
               BotonVolver = Resources.Load("PreMenuHD/volver", typeof(Texture2D)) as Texture2D;
               BotonZoomOut= Resources.Load("PreMenuHD/zoom_out", typeof(Texture2D)) as Texture2D;
               BotonZoomIn = Resources.Load("PreMenuHD/zoom_in", typeof(Texture2D)) as Texture2D;
           }
           // Start runs once per component, so this self-deactivation does not repeat when the
           // object is activated again later.
           gameObject.active =  false;   
       }
		
       void Update () 
       {
			
       }
       /// <summary>
       /// Draws nothing unless HideGUI is false and FullScreen is true. Button placement follows
       /// width tiers: over 1800 uses HD textures at full size, over 480 uses full size, and
       /// anything smaller uses half-size textures.
       /// </summary>
       void  OnGUI (){		
           if (!HideGUI)
           {
               if (DrawSmall)
               {
                   // Lower GUI.depth draws on top, so the open picture at -1 sits above GUI drawn
                   // at depth 1.
                   GUI.depth =1;
               }
               if (FullScreen)
               {
                   GUI.depth  = -1;
				// The tinted GUI.color applies to every control drawn after it in this call, so
				// the zoom buttons fade along with the back button.
				GUI.color = new Color(GUI.color.r,GUI.color.g,GUI.color.b, FullImageAlpha);
                   
                   if (Screen.width > 1800)
                   {
                       // Closing resets zoom, drag and the sprite transform, then starts a 0.2 s
                       // fade from 1 to 0 whose completion calls CompleteHide;
                       // DeactivateFullScreen restores the other images' GUI at once.
                       if (GUI.Button(new Rect(40, 40, BotonVolver.width, BotonVolver.height), BotonVolver,Style))
                       {
                        DragVector =  new Vector2(0.0f,0.2f);
                        ZoomScale = 1f;
                        DragPlane.enabled  = false;
                        // y and z go to 0, not to StartPosition's values.
                        BackgroundSprite.transform.position = new Vector3(StartPosition.x,0,0);
                        BackgroundSprite.gameObject.transform.localScale = StartScale;
                
                           foreach (GameObject Activado in Activables)
                           {
                               Activado.active = false;
                           }
                           iTween.ValueTo (gameObject,iTween.Hash ("from", 1f, "to",0,"time",0.2f,"onupdate","OnPositionUpdate","onComplete","CompleteHide"));
                           DrawSmall = true;
                        BonusPositionController.DeactivateFullScreen();
                   		
                       }		
                   }
                   else if (Screen.width > 480)
                   {
                       // Same close sequence as the HD tier, with the button at (20,20).
                       if (GUI.Button(new Rect(20, 20, BotonVolver.width, BotonVolver.height), BotonVolver,Style))
                       {
                        DragVector =  new Vector2(0.0f,0.2f);
                        ZoomScale = 1f;
                        DragPlane.enabled  = false;
                        BackgroundSprite.transform.position = new Vector3(StartPosition.x,0,0);
                        BackgroundSprite.gameObject.transform.localScale = StartScale;
                
					
                           foreach (GameObject Activado in Activables)
                           {
                               Activado.active = false;
                           }
                           iTween.ValueTo (gameObject,iTween.Hash ("from", 1f, "to",0,"time",0.2f,"onupdate","OnPositionUpdate","onComplete","CompleteHide"));
                           DrawSmall = true;
                        BonusPositionController.DeactivateFullScreen();
                   		
                       }		
                   }
                   else 
				{
                       // Same close sequence, with the button drawn at half its texture size at
                       // (10,10).
                       if (GUI.Button(new Rect(10, 10 , BotonVolver.width*0.5f, BotonVolver.height*0.5f), BotonVolver,Style))
                       {
                        DragVector =  new Vector2(0.0f,0.2f);
                        ZoomScale = 1f;
                        DragPlane.enabled  = false;
                        BackgroundSprite.transform.position = new Vector3(StartPosition.x,0,0);
                        BackgroundSprite.gameObject.transform.localScale = StartScale;
                
                           foreach (GameObject Activado in Activables)
                           {
                               Activado.active = false;
                           }
                           iTween.ValueTo (gameObject,iTween.Hash ("from", 1f, "to",0,"time",0.2f,"onupdate","OnPositionUpdate","onComplete","CompleteHide"));
                           DrawSmall = true;
                        BonusPositionController.DeactivateFullScreen();
                   		
                       }			
                   }
					
					
                   // Zoom toggles between 1 and 1.5; zoom-in scales from StartScale, so repeated
                   // toggling never compounds.
                   if (ZoomEnabled)
                   {
                       if (Screen.width > 1800)
                       {
                           if (ZoomScale == 1.5f)
                           {
                               // x is the texture width minus 100 and y sits 20 pixels above the
                               // bottom, e.g. a 128-high texture on a 768-high screen gives y =
                               // 768 - 20 - 128 = 620.
                               if (GUI.Button(new Rect(BotonZoomOut.width-100, Screen.height-20 - BotonZoomOut.height, BotonZoomOut.width, BotonZoomOut.height), BotonZoomOut,Style))
                               {
                                   // Zoom-out disables dragging before restoring scale and
                                   // position, then brings the Activables back.
                                   ZoomScale = 1;
                                   DragPlane.enabled  = false;
                                   BackgroundSprite.gameObject.transform.localScale = StartScale;
                                   BackgroundSprite.transform.position = new Vector3(StartPosition.x,0,0);
								
                                   foreach (GameObject Activado in Activables)
                                   {
                                       Activado.active = true;
                                   }
                               }			
                           }
                           else if (GUI.Button(new Rect(BotonZoomIn.width-100, Screen.height-20 - BotonZoomIn.height, BotonZoomIn.width, BotonZoomIn.height), BotonZoomIn,Style))
                           {
                               // Zoom-in recentres the sprite, scales it 1.5x and hides the
                               // Activables; Center turns dragging on after the end of the frame.
                               ZoomScale = 1.5f;
                               BackgroundSprite.transform.position = new Vector3(StartPosition.x,0,0);
                               BackgroundSprite.gameObject.transform.localScale  = StartScale * 1.5f;
							
                               foreach (GameObject Activado in Activables)
                               {
                                   Activado.active = false;
                               }
                               StartCoroutine("Center");
                           }
                       }
                       else if (Screen.width > 480)
                       {
                           if (ZoomScale == 1.5f)
                           {
                               if (GUI.Button(new Rect(BotonZoomOut.width-50, Screen.height-20 - BotonZoomOut.height, BotonZoomOut.width, BotonZoomOut.height), BotonZoomOut,Style))
                               {
                                   ZoomScale = 1;
                                   DragPlane.enabled  = false;
                                   BackgroundSprite.gameObject.transform.localScale = StartScale;
                                   BackgroundSprite.transform.position = new Vector3(StartPosition.x,0,0);
								
                                   foreach (GameObject Activado in Activables)
                                   {
                                       Activado.active = true;
                                   }
                               }			
                           }
                           else if (GUI.Button(new Rect(BotonZoomIn.width-50, Screen.height-20 - BotonZoomIn.height, BotonZoomIn.width, BotonZoomIn.height), BotonZoomIn,Style))
                           {
                               ZoomScale = 1.5f;
                               BackgroundSprite.transform.position = new Vector3(StartPosition.x,0,0);
                               BackgroundSprite.gameObject.transform.localScale  = StartScale * 1.5f;
							
                               foreach (GameObject Activado in Activables)
                               {
                                   Activado.active = false;
                               }
                               StartCoroutine("Center");
                           }
                       }
                       else 
					{
                           if (ZoomScale == 1.5f)
                           {
                               // Half-size textures: x = width * 0.5 - 25 and y = Screen.height -
                               // 20 - height * 0.5.
                               if (GUI.Button(new Rect(BotonZoomOut.width*0.5f-25, Screen.height-20 - BotonZoomOut.height*0.5f, BotonZoomOut.width*0.5f, BotonZoomOut.height*0.5f), BotonZoomOut,Style))
                               {
                                   ZoomScale = 1;
                                   DragPlane.enabled  = false;
                                   BackgroundSprite.gameObject.transform.localScale = StartScale;
                                   BackgroundSprite.transform.position = new Vector3(StartPosition.x,0,0);
                                   foreach (GameObject Activado in Activables)
                                   {
                                       Activado.active = true;
                                   }
                               }			
                           }
                           else if (GUI.Button(new Rect(BotonZoomIn.width*0.5f-25, Screen.height-20 - BotonZoomIn.height*0.5f, BotonZoomIn.width * 0.5f, BotonZoomIn.height*0.5f), BotonZoomIn,Style))
                           {
                               ZoomScale = 1.5f;
                               BackgroundSprite.transform.position = new Vector3(StartPosition.x,0,0);
                               BackgroundSprite.gameObject.transform.localScale  = StartScale * 1.5f;
							
                               foreach (GameObject Activado in Activables)
                               {
                                   Activado.active = false;
                               }
                               StartCoroutine("Center");
                           }
                       }
                   }
               }
           }
       }
	
       /// <summary>
       /// Enables dragging only after the end of the frame in which zoom-in rescaled and recentred
       /// the sprite.
       /// </summary>
       IEnumerator Center()
       {
           yield return new WaitForEndOfFrame();
           DragPlane.enabled  = true;
       }
       public void SetSize (Rect newRect)
       {
       }
	
       /// <summary>
       /// Loads "AtlasHD/Bonus{Index}HD" above 1800 pixels wide, or else "Atlas/Bonus{Index}", and
       /// makes the reference atlas point at it. After one frame it starts a 0.2 s fade-in that
       /// ends in ShowText, hides Sprites and calls ActiveFullScreen, which sets HideGUI on the
       /// images. Clearing HideGUI last keeps this image's overlay drawing.
       /// </summary>
       IEnumerator LoadBig()
       {
           UIAtlas LoadedAtlas;
           if (Screen.width > 1800)
           {
               LoadedAtlas = Resources.Load("AtlasHD/Bonus"+Index+"HD", typeof(UIAtlas)) as UIAtlas;
           }
           else
           {
               LoadedAtlas = Resources.Load("Atlas/Bonus"+Index, typeof(UIAtlas)) as UIAtlas;
           }
           ReferenceAtlas.replacement = LoadedAtlas;
           yield return new WaitForEndOfFrame();
           iTween.ValueTo (gameObject,iTween.Hash ("from", 0, "to",1,"time",0.2f,"onupdate","OnPositionUpdate","oncomplete","ShowText"));
	   
           FullScreen = true;
           foreach (GameObject Activado in Sprites)
           {
               Activado.active = false;
           }
           DrawSmall = false;
           BonusPositionController.ActiveFullScreen();
	    HideGUI = false;
       }
	
		void ShowText()
		{
			foreach (GameObject Activado in Activables)
			{
				Activado.active = true;
			}
		}
		
       /// <summary>
       /// Runs as the fade-out's completion callback: clearing FullScreen stops OnGUI drawing, the
       /// Sprites come back, and the reference atlas returns to FondoBonus (the HD version above
       /// 1800 pixels).
       /// </summary>
       public void  CompleteHide ()
       {
           Big = null;
           FullScreen = false;
           foreach (GameObject Activado in Sprites)
           {
               Activado.active = true;
           }
           UIAtlas LoadedAtlas;
           if (Screen.width > 1800)
           {
               LoadedAtlas = Resources.Load("AtlasHD/FondoBonusHD", typeof(UIAtlas)) as UIAtlas;
           }
           else
           {
               LoadedAtlas = Resources.Load("Atlas/FondoBonus", typeof(UIAtlas)) as UIAtlas;
           }
           ReferenceAtlas.replacement = LoadedAtlas;
           BackgroundSprite.transform.position = new Vector3(StartPosition.x,0,0);
       }
       /// <summary>
       /// iTween's onupdate target. It stores the current fade alpha.
       /// </summary>
       void OnPositionUpdate (float UpdateValue)
       {
           // LoadBig fades from 0 to 1 and the back button from 1 to 0, each over 0.2 s; OnGUI
           // applies the value on its next call.
           FullImageAlpha = UpdateValue;
       }
	
	
       /// <summary>
       /// Lets this image's GUI draw again; FullScreen is left unchanged.
       /// </summary>
       public void  ComeBack ()
       {
           HideGUI = false;
           DrawSmall = true;
       }
	
       /// <summary>
       /// Opens only when this image's GUI is not hidden, the image is not already open, and it is
       /// unlocked. ActiveFullScreen sets HideGUI on six images, including this one, so it is
       /// cleared again right after; LoadBig repeats both steps after its frame wait.
       /// </summary>
       public void  Press()
       {		
           if (!HideGUI && !FullScreen && !Dark)
           {
               FullScreen = true;
               DrawSmall = false;
               StartCoroutine("LoadBig");
               BonusPositionController.ActiveFullScreen();
		    HideGUI = false;
           }
       }
}
