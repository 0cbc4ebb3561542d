using System.IO;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Main script of the painter. It is in charge of instantiate correct gameObjects, manage colors, brushes and textures
/// </summary>
public class TexturePainter : MonoBehaviour
{
	/* Public variables */

	public GameObject brushCursor;

	public GameObject brushContainer;
	public Camera sceneCamera;
	public Camera canvasCam;

	//Brushes and cursors
	public Sprite cursorPaint;
	public Sprite cursorDecal;

	public RenderTexture canvasTexture;
	public Material baseMaterial;

	/* Private values */

	//Actual color
	Color brushColor = new Color( 75f/255, 150f/255, 255f/255 );

	//Cursorsize
	private float brushSize;

	//counter of brush applied in render texture
	int brushCounter = 0;

	//Max brush applied before save texture (to avoid heavy load)
	int MAX_BRUSH_COUNT = 1000;

	//Painter_BrushMode I'm in
	private Painter_BrushMode mode;

	//Decal mode variables
	private float decalSize;
	private float decalRot;

	private bool saving = false;
	public bool isPainting;

	//Texture made by the last save, freed by the next one
	private Texture2D lastSavedTexture;

	private int nbBrushFromLastClick = 0;

	private List<SaveBrushAndNb> allBrushes = new List<SaveBrushAndNb>();
	private string currentFilePath;


	public void Init()
	{
		allBrushes.Clear();
		nbBrushFromLastClick = 0;
	}

	void Update()
	{
		//Touch part
		if( mode == Painter_BrushMode.DECAL ){		//DECAL MODE (see below)
			if(Input.GetMouseButtonDown(0))
			{
				Vector3 uv_wordpos=Vector3.zero;
				if(HitTestUVPosition(ref uv_wordpos))
				{
					nbBrushFromLastClick = 0;
					isPainting=true;					
				}

			}else if(Input.GetMouseButtonUp(0)){
		
				if(isPainting ){
					DoAction();
					
					isPainting=false;
					brushCursor.SetActive(false);
				}
			}
			
			if(isPainting)
			{
				UpdateBrushCursor();
			}

		}else if( mode == Painter_BrushMode.PAINTING){		
			
			if(Input.GetMouseButtonDown(0))
			{
				Vector3 uv_wordpos=Vector3.zero;
				if(HitTestUVPosition(ref uv_wordpos))
				{
					nbBrushFromLastClick = 0;
					isPainting=true;
				}
				
				
			}else if(Input.GetMouseButtonUp(0)){
				
				if(isPainting){
					isPainting=false;
					brushCursor.SetActive(false);
				}
			}
			
			if(isPainting)
			{
				UpdateBrushCursor();
				DoAction();
			}

		}else if( mode == Painter_BrushMode.REPAINT){
			
			if(Input.GetMouseButtonDown(0))
			{
				Vector3 uv_wordpos=Vector3.zero;
				if(HitTestUVPosition(ref uv_wordpos))
				{
					nbBrushFromLastClick = 0;
					isPainting=true;
					DoAction();
				}
				
				
			}else if(Input.GetMouseButtonUp(0)){
				
				if(isPainting){
					isPainting=false;
				}
			}
			
		}else if( mode == Painter_BrushMode.RENDER ){
			
			isPainting=false;
		}
		
		
	}
	
	//Delegate to the correct brush type action
	private void DoAction()
	{
		if(saving) return;
		
		Vector3 uv_wordpos=Vector3.zero;
		if(HitTestUVPosition(ref uv_wordpos))
		{
			
			GameObject brushObj = null;
            
            //Instantiate I'm in Painting mode
			if( mode == Painter_BrushMode.PAINTING )
			{
				brushObj=(GameObject)Instantiate(Resources.Load("TexturePainter-Instances/BrushEntity"));
				brushObj.GetComponent<SpriteRenderer>().color = brushColor;

				brushColor.a = 1f;
				brushObj.transform.localScale = Vector3.one * brushSize;

			}else if( mode == Painter_BrushMode.DECAL ){

				//Instantiate in decal
				brushObj=(GameObject)Instantiate(Resources.Load("TexturePainter-Instances/DecalEntity"));
				brushObj.GetComponent<SpriteRenderer>().sprite = cursorDecal;
				brushObj.transform.localScale = Vector3.one * decalSize;
				brushObj.transform.localEulerAngles = new Vector3( 0,0,-decalRot );

			}

			//Instantiate in repaint
			if( mode == Painter_BrushMode.REPAINT ){
				brushObj=(GameObject)Instantiate(Resources.Load("TexturePainter-Instances/RepaintEntity"));
				brushObj.GetComponent<SpriteRenderer>().color = brushColor;
				brushObj.transform.localScale = Vector3.one * 5;
			}

			//Common variables
			brushObj.transform.parent=brushContainer.transform;
			brushObj.transform.localPosition= uv_wordpos;
            nbBrushFromLastClick++;

			//Save
			allBrushes.Add( new SaveBrushAndNb(brushObj.transform, nbBrushFromLastClick, mode == Painter_BrushMode.DECAL ));
			
		}
		
		brushCounter++;
		if( brushCounter >= MAX_BRUSH_COUNT )
		{
			SaveTexture(false);
		}
	}
	
	//Move the brush cursor to the hit position
	private void UpdateBrushCursor()
	{
		Vector3 uv_wordpos=Vector3.zero;
		if(HitTestUVPosition(ref uv_wordpos) && !saving )
		{
			brushCursor.SetActive(true);
			brushCursor.transform.position= uv_wordpos + brushContainer.transform.position;
		}else{
			brushCursor.SetActive(false);
		}
	}
    
    //Hit position in UV coordinate on Mesh collider
	bool HitTestUVPosition( ref Vector3 uvWorldPosition)
	{
		Vector3 cursorPos=new Vector3(Input.mousePosition.x,Input.mousePosition.y,0.0f);
		
		//Create a ray from the Mouse click position
		Ray ray = this.sceneCamera.ScreenPointToRay(cursorPos);
		
		//Check if the ray hits any collider
		RaycastHit hit; 
		if (!Physics.Raycast(ray,out hit, 200))
		{
			//Screen position out of view frame
			return false;
		}

		//Collider of the object touched
		MeshCollider meshCollider = hit.collider as MeshCollider;

		//No mesh collider or no mesh on touched object
		if (meshCollider == null || meshCollider.sharedMesh == null)
			return false;
		
		Vector2 pixelUV = new Vector2(hit.textureCoord.x,hit.textureCoord.y);
		uvWorldPosition.x=pixelUV.x - canvasCam.orthographicSize ;//To center the UV on X
		uvWorldPosition.y=pixelUV.y - canvasCam.orthographicSize ;
		
		uvWorldPosition.z=0.0f;
		return true;
		
	}
    
    //Save current brouillon texture as a canvas texture
	public void SaveTexture(bool SaveOnHDD)
	{
        if (allBrushes.Count == 0 && !SaveOnHDD) return;

        brushCursor.SetActive(false);
        saving=true;
		brushCounter = 0;

        //Save texture
		RenderTexture.active = canvasTexture;
		Texture2D savedTexture = new Texture2D(canvasTexture.width,canvasTexture.height, TextureFormat.RGB24, false);
		savedTexture.ReadPixels(new Rect(0,0,canvasTexture.width,canvasTexture.height), 0,0);
		savedTexture.Apply();
		RenderTexture.active = null;

		//Apply saved texture
		if (lastSavedTexture != null) Destroy(lastSavedTexture);
		baseMaterial.mainTexture = lastSavedTexture = savedTexture;

        ClearBrushes();
        if (SaveOnHDD) SaveTextureToFile(savedTexture);

        Invoke("ShowCursor", 0.1f);
    }

    private void ShowCursor()
    {
        saving = false;
    }

    public void SetBrushMode( Painter_BrushMode brushMode )
	{
		mode = brushMode;
		if( mode == Painter_BrushMode.DECAL )
		{
			brushCursor.GetComponent<SpriteRenderer>().sprite = cursorDecal;
			brushCursor.transform.localScale = Vector3.one * decalSize;
			brushCursor.transform.localEulerAngles = new Vector3( 0,0,-decalRot );

		}else if( mode == Painter_BrushMode.PAINTING ){
			brushCursor.GetComponent<SpriteRenderer>().sprite = cursorPaint;
			brushCursor.transform.localScale = Vector3.one * brushSize;

		}else if( mode == Painter_BrushMode.REPAINT ){
			brushCursor.GetComponent<SpriteRenderer>().sprite = null;   //Delete cursor in Repaint mode

		}else if( mode == Painter_BrushMode.RENDER ){
			brushCursor.GetComponent<SpriteRenderer>().sprite = null;   //Delete Cursor in render mode
		}
	}

	//Change brush size
	public void SetBrushSize( float newBrushSize )
	{
		brushSize = newBrushSize;
		brushCursor.transform.localScale = Vector3.one * brushSize;
	}

	//Change Brush color
	public void SetBrushColor( Color c )
	{
		brushColor = c;
	}

	//Set sprite decal
	public void SetDecalSprite( Sprite s )
	{
		cursorDecal = s;
		brushCursor.GetComponent<SpriteRenderer>().sprite = cursorDecal;
	}

	//Set decal rotation
	public void SetDecalRotation( float newY )
	{
		decalRot = newY;
		brushCursor.transform.localEulerAngles = new Vector3( 0,0,-decalRot );

		//Apply on last decal if exists
		SaveBrushAndNb s = allBrushes.FindLast( IsADecal );
		if( s != null ){
			s.tBrush.localEulerAngles = new Vector3( 0,0,-newY );
		}
	}
	private static bool IsADecal( SaveBrushAndNb s ){
		return s.isDecal;
	}

	//Modifie la taille du Decal (target)
	public void SetDecalSize( float newSize )
	{
		decalSize = newSize * 0.1f;
		brushCursor.transform.localScale = Vector3.one * decalSize;

		//Apply on last decal if exists
		SaveBrushAndNb s = allBrushes.FindLast( IsADecal );
		if( s != null ){
			s.tBrush.localScale = Vector3.one * decalSize;
		}
	}

	//Delete brouillon
	public void ClearBrushes()
	{
		//Destroy all objects
		foreach( SaveBrushAndNb o in allBrushes){
			Destroy( o.tBrush.gameObject );
		}
		allBrushes.Clear();
		nbBrushFromLastClick = 0;
	}

	//Undo last brush
	public void UndoLastBrush()
	{
		if (allBrushes.Count == 0) return;

		int nb = allBrushes[allBrushes.Count - 1].nbBrushed;
		//If enough brushes to remove
		if (allBrushes.Count >= nb)
		{
			//Destroy the last brushs
			for (int i = 0; i < nb; i++)
			{
				Destroy(allBrushes[allBrushes.Count - 1].tBrush.gameObject);
				allBrushes.RemoveAt(allBrushes.Count - 1);
			}
			brushCounter -= nb;
		}
	}

	//Save current Canvas Texture on the hard drive disk
	public void SaveTextureOnHDD( string filePath )
	{
		currentFilePath = filePath;
		SaveTexture (true);
	}
	//Save texture as a .JPG
	void SaveTextureToFile( Texture2D savedTexture  )
	{
		if( Config.DEBUG ) Debug.Log ( "Save texture : " + currentFilePath );
        File.WriteAllBytes( currentFilePath, savedTexture.EncodeToJPG() );
	}

	private class SaveBrushAndNb{
		public Transform tBrush = null;
		public int nbBrushed = 0;
		public bool isDecal = false;
		public SaveBrushAndNb( Transform t, int nb, bool isdecal ){
			nbBrushed = nb;
			tBrush = t;
			isDecal = isdecal;
		}
	}
}
