/*
 * The garage's paint screen, on the paint canvas (CamGarage's CanvasPAINT) around the
 * TexturePainter. BeginPaint (CamGarage, on entering the paint view) turns the painter on, starts
 * its canvas from the car's current paint and shows the canvas on the car's body, in the brush
 * mode. The buttons pick the brush, a decal (with its size and rotation) or the fill, the
 * reflection finish (renderer), undo the last stroke, and save: the canvas is written as
 * "<car ID>.jpg" in persistentDataPath, where the menu, the garage and the game load the paint
 * from. The colour comes from the round picker (ColorPicker calls SetColorPick) or from the RGB
 * sliders. Leaving the paint view (the canvas turns off) drops the unsaved strokes, turns the
 * painter off and puts the saved paint back on the car.
 */
using UnityEngine;
using UnityEngine.UI;

public class PaintMenu : MonoBehaviour {

	public TexturePainter myTexturePainter;
	public CamGarage myGarage;
	public ColorPickerBySliders colorSliders;
	public Image imgColor;
	public Sprite[] allDecals;

	public float brushSize = 0.1f;
	public float decalSize = 5f;

	bool isPaintView;
	Color lastSliderColor;

	public void BeginPaint()
	{
		isPaintView = true;
		myTexturePainter.gameObject.SetActive(true);
		myTexturePainter.Init();

		CarInfo infoCar = CurrentCar();
		Material bodyMat = infoCar.BodyRenderer.materials[infoCar.matIndex];
		myTexturePainter.baseMaterial.mainTexture = bodyMat.mainTexture;
		bodyMat.mainTexture = myTexturePainter.canvasTexture;

		myTexturePainter.SetBrushSize(brushSize);
		myTexturePainter.SetDecalSize(decalSize);
		myTexturePainter.SetBrushMode(Painter_BrushMode.PAINTING);
		lastSliderColor = colorSliders.color;
	}

	void OnDisable()
	{
		if (!isPaintView)
			return;

		isPaintView = false;
		myTexturePainter.ClearBrushes();
		myTexturePainter.gameObject.SetActive(false);
		myGarage.SetMainTexture();
	}

	void Update()
	{
		if (colorSliders.color != lastSliderColor)
		{
			lastSliderColor = colorSliders.color;
			SetColorPick(lastSliderColor);
		}
	}

	public void SetColorPick(Color c)
	{
		myTexturePainter.SetBrushColor(c);
		imgColor.color = c;
	}

	public void OnClickBrush()
	{
		myGarage.audioClic.Play();
		myTexturePainter.SetBrushMode(Painter_BrushMode.PAINTING);
	}

	public void OnClickRepaint()
	{
		myGarage.audioClic.Play();
		myTexturePainter.SetBrushMode(Painter_BrushMode.REPAINT);
	}

	public void OnClickDecal(int i)
	{
		myGarage.audioClic.Play();
		myTexturePainter.SetDecalSprite(allDecals[i]);
		myTexturePainter.SetBrushMode(Painter_BrushMode.DECAL);
	}

	public void OnChangeBrushSize(float size)
	{
		brushSize = size;
		myTexturePainter.SetBrushSize(size);
	}

	public void OnChangeDecalSize(float size)
	{
		decalSize = size;
		myTexturePainter.SetDecalSize(size);
	}

	public void OnChangeDecalRotation(float rot)
	{
		myTexturePainter.SetDecalRotation(rot);
	}

	// the reflection finish, kept per car ("renderer-<car ID>") and for the game ("renderer")
	public void OnClickRenderer(int i)
	{
		myGarage.audioClic.Play();
		myTexturePainter.SetBrushMode(Painter_BrushMode.RENDER);

		CarInfo infoCar = CurrentCar();
		Config.RENDERER = i;
		PlayerPrefs.SetInt("renderer-" + infoCar.ID, i);
		PlayerPrefs.SetInt("renderer", i);
		PlayerPrefs.Save();
		infoCar.BodyRenderer.materials[infoCar.matIndex].SetTexture("_Cube", (Texture)Resources.Load("renderer/cuberenderer" + i));
	}

	public void OnClickUndo()
	{
		myGarage.audioClic.Play();
		myTexturePainter.UndoLastBrush();
	}

	public void OnClickSave()
	{
		myGarage.audioClic.Play();
		myTexturePainter.SaveTextureOnHDD(Application.persistentDataPath + "/" + CurrentCar().ID + ".jpg");
	}

	CarInfo CurrentCar()
	{
		return myGarage.allCars[myGarage.currentCar].GetComponent<CarInfo>();
	}
}
