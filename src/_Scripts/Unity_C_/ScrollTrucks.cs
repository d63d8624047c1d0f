/*
 * Draws a row or column of texture buttons in an IMGUI scroll view that is scrolled by dragging
 * with the left mouse button. Update sizes everything from the screen each frame and turns mouse
 * movement into mCurPos. OnGUI copies mCurPos into scrollPosition and draws the buttons. MouseDown
 * and MouseUp record where a drag starts and end it. In horizontal mode, a click that is not part
 * of a drag sends CargarCamion, with the button texture's name, to receptorMensaje.
 */
using UnityEngine;
using System;

[Serializable]
[ExecuteInEditMode]
public class ScrollTrucks : MonoBehaviour {

	public Modos modo;
	public int posY; //Posición en la pantalla del scroll
	public int largoVisible; //El largo del área visible de la lista
	public Vector2 tamanioBoton; //Tamaño de los botones interiores
	public int espacio; //Espacio entre cada botón
	public Texture2D[] listaBotones; //Lista de botones en el scroll
	
	private Vector2 scrollPosition;
	private float mInitPos;
	private float mCurPos;
	private bool scrolling;
	private int largoTotal; //Largo total de los botones juntos
	private int mInitPosParaDetectarScroll;
	private int mCurPosParaDetectarScroll;
	private bool hover;
	private bool canScroll;
	private string seleccion;
	public GameObject receptorMensaje;
	public string mensaje;
	 /// <summary>
	 /// These defaults are overwritten by Update on every frame.
	 /// </summary>
	 public ScrollTrucks () {
		largoVisible = 100;
		scrollPosition = Vector2.zero;
	}
	
	 void Update () {
		
		tamanioBoton = new Vector2 (Screen.height * 0.15f, Screen.height * 0.15f);
		// Sizes follow the screen; on an 800x480 screen in horizontal mode, buttons are 72 pixels
		// square and the visible length is 760.
		largoVisible = (modo == Modos.Vertical ? Screen.height : Screen.width) - 40;
		posY = (int) (Screen.height * 0.10f);

		if (Input.GetMouseButtonDown (0)) MouseDown(); //Si se aprieta el botón del mouse.
		if (Input.GetMouseButtonUp (0)) MouseUp(); //Si se levanta el botón del mouse.

		if(modo == Modos.Horizontal){
			
			// The total length counts spacing after every button; 4 buttons of 72 with espacio 10
			// give 328.
			largoTotal = (int) ((listaBotones.Length * (tamanioBoton.x + espacio)));
			// A press only becomes a drag after the pointer moves more than 10 pixels (5 in
			// vertical mode) from where it went down. Until then, scrolling keeps its previous
			// value. Scrolling also needs canScroll, which is set only when the press began over
			// the area.
			if(mInitPosParaDetectarScroll - Input.mousePosition.x > 10 || mInitPosParaDetectarScroll - Input.mousePosition.x < -10)
				if (Input.GetMouseButton (0) && canScroll == true) scrolling = true;
				else scrolling = false;
			// mInitPos is the press x plus the offset at that moment, so a press at 300 with
			// offset 50, moved to 250, gives an offset of 100.
			if(scrolling) mCurPos = Mathf.Clamp((mInitPos - Input.mousePosition.x  ), 0, largoTotal - largoVisible);
		}
		
		if(modo == Modos.Vertical){
			
			largoTotal = (int) ((listaBotones.Length * (tamanioBoton.y + espacio)));
			if(mInitPosParaDetectarScroll - Input.mousePosition.y > 5 || mInitPosParaDetectarScroll - Input.mousePosition.y < -5)
				if (Input.GetMouseButton (0) && canScroll == true) scrolling = true;
				else scrolling = false;
			// mInitPos here is the press y minus the offset, so the negation gives current y minus
			// press y plus offset; dragging upward increases the offset.
			if(scrolling) mCurPos = Mathf.Clamp((- (mInitPos - Input.mousePosition.y  )), 0, largoTotal - largoVisible);
		}

	}
	
	
	 void OnGUI () {
		
		int espacioBoton = 0;

		if(modo == Modos.Horizontal){
			
			scrollPosition.x = mCurPos;

			Rect zonaScroll =  new Rect ((Screen.width - largoVisible) / 2, posY, largoVisible, tamanioBoton.y + 20) ;

			// Input.mousePosition has its origin at the bottom-left and GUI rects at the top-left,
			// hence the flip by Screen.height.
			if(zonaScroll.Contains (new Vector2(Input.mousePosition.x, Screen.height -Input.mousePosition.y))) hover = true;
			else hover = false;

			GUI.BeginScrollView (zonaScroll, scrollPosition, new Rect (0, 0, largoTotal, 0)); //El agrupamiento de los botones
				
					foreach (Texture2D boton in listaBotones){
						// A click that ends a drag is ignored, so scrolling does not load a truck.
						if (GUI.Button (new Rect (espacioBoton, 0, tamanioBoton.x, tamanioBoton.y), boton) && scrolling == false && !d.pause){
							receptorMensaje.SendMessage("CargarCamion", boton.name);
							PurchasableItem item = Unibiller.GetPurchasableItemById("truck_5");
							print(item);
						}
						// Each button starts where the previous one ended, plus the spacing.
						espacioBoton += espacio + (int) tamanioBoton.x;
					}
				GUI.EndScrollView();
		}

		if(modo == Modos.Vertical){
			
			scrollPosition.y = mCurPos;
						
			Rect zonaScroll =  new Rect (10, (Screen.height - largoVisible) / 2, tamanioBoton.x + 20, largoVisible) ;
			
			if(zonaScroll.Contains (new Vector2(Input.mousePosition.x, Screen.height -Input.mousePosition.y))) hover = true;
			else hover = false;
			
			GUI.BeginScrollView (zonaScroll, scrollPosition, new Rect (0, 0, 0, largoTotal)); //El agrupamiento de los botones
			
			foreach (Texture2D boton in listaBotones){
						if (GUI.Button (new Rect (0, espacioBoton, tamanioBoton.x, tamanioBoton.y), boton) && scrolling == false){
						}
						espacioBoton += espacio + (int) tamanioBoton.y;
					}
				GUI.EndScrollView();
		}
	}
	
	 void MouseDown () {
		if(modo == Modos.Horizontal){
			mInitPos = Input.mousePosition.x + scrollPosition.x;
			mInitPosParaDetectarScroll = (int) Input.mousePosition.x ;
		}

		if(modo == Modos.Vertical){
			mInitPos = Input.mousePosition.y - scrollPosition.y;
			mInitPosParaDetectarScroll = (int) Input.mousePosition.y ;
		}

		// hover comes from the last OnGUI pass, so only presses inside the scroll area can start a
		// drag.
		if(hover) canScroll = true;
	}
	
	 /// <summary>
	 /// Releasing the button ends the drag, and a new drag needs a fresh press over the area.
	 /// </summary>
	 void MouseUp () {
		scrolling = false;
		canScroll = false;
	}
	
}
