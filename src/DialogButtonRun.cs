/*
 * Turns a sprite with a 3D collider into a pressable button. Start finds the HUD camera if none is
 * assigned and may fit scale and position to the screen's aspect ratio. It then records the result
 * as the rest scale px/py. Each Update reads touches on iPhone and the mouse elsewhere. A press on
 * the collider swaps to texture2 and tweens the scale down by offsetX/offsetY. Release restores
 * both and raises TouchDown_Click_Event if the pointer is still over the collider. selected and
 * isTouchDown carry the press from one frame to the next, and isActive gates all input.
 */
using System;
using UnityEngine;

public class DialogButtonRun : MonoBehaviour
{
	/// <summary>
	/// Raised with this GameObject when a press that began on this collider is released over the
	/// same collider. It fires even while disabled, because only the visual feedback checks that
	/// flag.
	/// </summary>
	public event Action<GameObject> TouchDown_Click_Event;

	public Sprite texture1;

	public Sprite texture2;

	private bool isActive = true;

	private bool isTouchDown;

	/// <summary>
	/// Subtracted from the rest scale px/py while pressed; with rest scale 1 and offset 0.5 the
	/// pressed scale is 0.5.
	/// </summary>
	public float offsetX = 0.5f;

	public float offsetY = 0.5f;

	public bool hasTexture;

	private bool disabled;

	public bool MultiresPosition = true;

	public bool MultiresScale = true;

	/// <summary>
	/// Reference resolution for makeMultiresolution; on a 960x640 screen its factor is exactly 1.
	/// </summary>
	public int DefaultScreenHeight = 640;

	public int DefaultScreenWidth = 960;

	private SpriteRenderer render;

	public Camera cam;

	/// <summary>
	/// Holds this transform from press until release, so move and release frames know the press
	/// started here; null otherwise.
	/// </summary>
	private Transform selected;

	private float px;

	private float py;

	public int Tagging;

	public bool maintainAspectRation;

	private void Start()
	{
		if (cam == null)
		{
			cam = GameObject.FindGameObjectWithTag("HUDCamera").GetComponent<Camera>();
		}
		// The three branches amount to passing both flags straight through; when both are false
		// nothing is adjusted.
		if (MultiresScale && MultiresPosition)
		{
			makeMultiresolution(MultiresScale: true, MultiresPosition: true);
		}
		else if (MultiresPosition)
		{
			makeMultiresolution(MultiresScale: false, MultiresPosition: true);
		}
		else if (MultiresScale)
		{
			makeMultiresolution(MultiresScale: true, MultiresPosition: false);
		}
		// Read after the adjustment, so the press tween shrinks from, and returns to, the adjusted
		// scale.
		px = transform.localScale.x;
		py = transform.localScale.y;
		render = gameObject.GetComponent<SpriteRenderer>();
	}

	public void SetActive(bool s)
	{
		isActive = s;
	}

	public bool GetActive()
	{
		return isActive;
	}

	public void SetDisable(bool s)
	{
		disabled = s;
	}

	public bool isDisabled()
	{
		return disabled;
	}

	/// <summary>
	/// Normal and Selected use render, which Start assigns, so they need Start to have run first.
	/// </summary>
	public void Normal()
	{
		if (hasTexture)
		{
			render.sprite = texture1;
		}
	}

	public void Selected()
	{
		if (hasTexture)
		{
			render.sprite = texture2;
		}
	}

	private void Update()
	{
		if (!isActive)
		{
			return;
		}
		// This mouse ray serves the desktop branch; the iPhone branch rebuilds it for each touch.
		// Every raycast is 3D with a 100-unit reach.
		Ray ray = cam.ScreenPointToRay(Input.mousePosition);
		RaycastHit hitInfo;
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch touch = Input.GetTouch(i);
				ray = cam.ScreenPointToRay(touch.position);
				if (touch.phase == TouchPhase.Began && Physics.Raycast(ray, out hitInfo, 100f) && hitInfo.collider.transform == transform)
				{
					selected = transform;
					isTouchDown = true;
					if (!disabled)
					{
						if (hasTexture)
						{
							render.sprite = texture2;
						}
						iTween.ScaleTo(gameObject, iTween.Hash("x", px - offsetX, "y", py - offsetY, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
					}
				}
				// While the touch stays over the pressed collider the shrink tween is reissued
				// each frame; sliding off leaves the scale as it is until release.
				if (touch.phase == TouchPhase.Moved && selected && !disabled)
				{
					if (Physics.Raycast(ray, out hitInfo, 100f) && selected == hitInfo.collider.transform)
					{
						if (isTouchDown)
						{
							if (hasTexture)
							{
								render.sprite = texture2;
							}
							iTween.ScaleTo(gameObject, iTween.Hash("x", px - offsetX, "y", py - offsetY, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
						}
						else
						{
							iTween.ScaleTo(gameObject, iTween.Hash("x", px, "y", py, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
						}
					}
				}
				else if (touch.phase == TouchPhase.Ended && selected)
				{
					if (isTouchDown)
					{
						isTouchDown = false;
						if (!disabled)
						{
							iTween.ScaleTo(gameObject, iTween.Hash("x", px, "y", py, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
							if (hasTexture)
							{
								render.sprite = texture1;
							}
						}
					}
					// The click fires only when the release ray still hits the pressed collider,
					// so dragging off before letting go cancels it.
					if (Physics.Raycast(ray, out hitInfo, 100f) && selected == hitInfo.collider.transform && TouchDown_Click_Event != null)
					{
						TouchDown_Click_Event(gameObject);
					}
					selected = null;
				}
			}
		}
		else
		{
			// Mouse down, held and up play the roles of the touch phases Began, Moved and Ended.
			if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hitInfo, 100f) && hitInfo.collider.transform == transform)
			{
				selected = transform;
				isTouchDown = true;
				if (!disabled)
				{
					if (hasTexture)
					{
						render.sprite = texture2;
					}
					iTween.ScaleTo(gameObject, iTween.Hash("x", px - offsetX, "y", py - offsetY, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
				}
			}
			if (Input.GetMouseButton(0) && selected && !disabled)
			{
				if (Physics.Raycast(ray, out hitInfo, 100f) && selected == hitInfo.collider.transform)
				{
					if (isTouchDown)
					{
						if (hasTexture)
						{
							render.sprite = texture2;
						}
						iTween.ScaleTo(gameObject, iTween.Hash("x", px - offsetX, "y", py - offsetY, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
					}
					else
					{
						iTween.ScaleTo(gameObject, iTween.Hash("x", px, "y", py, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
					}
				}
			}
			else if (Input.GetMouseButtonUp(0) && selected)
			{
				if (isTouchDown)
				{
					isTouchDown = false;
					if (!disabled)
					{
						iTween.ScaleTo(gameObject, iTween.Hash("x", px, "y", py, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
						if (hasTexture)
						{
							render.sprite = texture1;
						}
					}
				}
				if (Physics.Raycast(ray, out hitInfo, 100f) && selected == hitInfo.collider.transform && TouchDown_Click_Event != null)
				{
					TouchDown_Click_Event(gameObject);
				}
				selected = null;
			}
		}
	}

	/// <summary>
	/// Builds a GUI-space rectangle centred on the object's screen position, with y flipped through
	/// Screen.height. The offset uses sprite.rect and the size uses textureRect, both passed
	/// through Utils.getX and Utils.getY.
	/// </summary>
	private Rect createRect()
	{
		return new Rect(cam.WorldToScreenPoint(transform.position).x - Utils.getX(render.sprite.rect.width) / 2f, Screen.height - cam.WorldToScreenPoint(transform.position).y - Utils.getY(render.sprite.rect.height) / 2f, Utils.getX(render.sprite.textureRect.width), Utils.getY(render.sprite.textureRect.height));
	}

	/// <summary>
	/// Multiplies local x scale (and y when maintainAspectRation is set) and local x position by
	/// (DefaultScreenHeight / DefaultScreenWidth) * (width / height). With the defaults on a
	/// 1920x1080 screen that is 0.667 * 1.778 ≈ 1.185, so an x scale of 1 becomes about 1.185.
	/// </summary>
	public void makeMultiresolution(bool MultiresScale, bool MultiresPosition)
	{
		float width = Screen.width;
		float height = Screen.height;
		float x = transform.localScale.x;
		float y = transform.localScale.y;
		float scaleX = x * DefaultScreenHeight / DefaultScreenWidth * width / height;
		float scaleY = y * DefaultScreenHeight / DefaultScreenWidth * width / height;
		if (MultiresScale)
		{
			if (!maintainAspectRation)
			{
				transform.localScale = new Vector3(scaleX, transform.localScale.y, transform.localScale.z);
			}
			else
			{
				transform.localScale = new Vector3(scaleX, scaleY, transform.localScale.z);
			}
		}
		if (MultiresPosition)
		{
			float positionX = transform.localPosition.x * DefaultScreenHeight / DefaultScreenWidth * width / height;
			transform.localPosition = new Vector3(positionX, transform.localPosition.y, transform.localPosition.z);
		}
	}
}
