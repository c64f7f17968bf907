/*
 * Static helpers for MonoBehaviour code. Coroutines time delays, tweens and animation ends and
 * then invoke an optional callback, so callers must run them with StartCoroutine. The image
 * helpers resize a UI Image from its sprite's native size to fit a square bound. The other helpers
 * recolour, relayer, parse colours and hit-test the pointer against UI. None of them share state.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.IO.Compression;
using System.Security.Cryptography;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using BPCore.Logic;
using UnityEngine.Networking;
using System.Globalization;

public class BPUtillity : MonoBehaviour
{
	/// <summary>
	/// Measures wall-clock time from DateTime ticks (100 ns each, so ×0.0000001 gives seconds),
	/// which Time.timeScale does not affect. The elapsed value is taken before each yield and
	/// checked after it, so EndFunc runs one frame after the limit is first reached. A limitTime of
	/// 0 or less calls EndFunc at once, without yielding.
	/// </summary>
	public static IEnumerator SleepEndEvent(Action EndFunc, float limitTime)
	{
		long nStart = DateTime.UtcNow.Ticks;
		
		float updateTime = 0f;
		while(updateTime < limitTime)
		{
			updateTime = (DateTime.UtcNow.Ticks - nStart) * 0.0000001f;
			yield return null;
		}
		
		EndFunc();
	}

	public static void SetLayerRecursively(GameObject go, int layerNumber)
	{
		if (go == null) return;
		// The true argument includes inactive children, and the root's own Transform is in the
		// list too.
		foreach (var trans in go.GetComponentsInChildren<Transform>(true))
		{
			trans.gameObject.layer = layerNumber;
		}
	}

	public static void SetSortingLayer(GameObject go, int layerNumber)
	{
		if (go == null) return;
		// layerNumber is written as a sorting layer ID, not an index, to every SpriteRenderer,
		// including inactive ones.
		foreach (var spriteRenderer in go.GetComponentsInChildren<SpriteRenderer>(true))
		{
			spriteRenderer.sortingLayerID = layerNumber;
		}
	}

	public static IEnumerator LocalPositionMove(Transform moveObjectTransform, Vector3 startPos, Vector3 endPos, float limitTime, Action endFunc = null)
	{
		float elapsedTime = 0.0f;
		
		while(true)
		{
			// The first move happens on the next frame, and it uses scaled Time.deltaTime, so a
			// timeScale of 0 stalls the tween.
			yield return null;
			
			elapsedTime += Time.deltaTime;
			// Lerp clamps t to 1, so the last frame lands exactly on endPos. For example, with
			// limitTime 0.5 and a deltaTime of 0.1, t steps 0.2, 0.4 and so on, reaching 1.0 on
			// the fifth frame.
			moveObjectTransform.localPosition = Vector3.Lerp(startPos, endPos, elapsedTime / limitTime);
			
			if(elapsedTime >= limitTime)
			{
				elapsedTime = 0.0f;
				break;
			}
		}

		if (endFunc != null) endFunc();
		yield return null;
	}

	public static T CopyData<T> (object src) //src 복사할 대상
	{
		//메모리 스트림 생성 
		MemoryStream ms = new MemoryStream();
 
		//직렬화 포맷터 생성
		System.Runtime.Serialization.IFormatter f = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
 
		//객체를 직렬화하여 메모리에 저장 
		f.Serialize(ms,src);
 
		//스트림 posion 첫 번째로 이동
		ms.Seek(0,System.IO.SeekOrigin.Begin);
 
		//메모리 스트림에 기록된 내용을 형식화하여 복사본으로 반환
		return (T)f.Deserialize(ms);
 
	}

	public static IEnumerator ActionEndAnimation(Animator animator, string playKey, Action endEvent = null)
	{
		yield return new WaitForEndOfFrame();

		AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(0);

		// Polls layer 0 until the named state is entered. If it never is, the coroutine never
		// finishes and endEvent never runs.
		while(animator.GetCurrentAnimatorStateInfo(0).IsName(playKey) == false)
		{
			yield return null;	
		}

		state = animator.GetCurrentAnimatorStateInfo(0);

		float updateTime = 0f;
		long nStart = DateTime.UtcNow.Ticks;
	
		// Waits the state's length in real time from the frame the state was found, not from the
		// frame it started.
		while(updateTime <= state.length)
		{
			updateTime = (DateTime.UtcNow.Ticks - nStart) * 0.0000001f;
			yield return null;
		}

		if(endEvent != null)
			endEvent();
	}

	public static void SetImageNativeSize(Image image, float rate = 0f)
	{
		// The current width is the size cap, so the caller's layout width sets the bound before
		// SetNativeSize overwrites it.
		float itemMaxSize = image.rectTransform.sizeDelta.x;

		image.SetNativeSize();

		if (rate == 0f)
		{
			if (image.rectTransform.sizeDelta.x > itemMaxSize || image.rectTransform.sizeDelta.y > itemMaxSize)
			{
				float max = image.rectTransform.sizeDelta.x > image.rectTransform.sizeDelta.y ? image.rectTransform.sizeDelta.x : image.rectTransform.sizeDelta.y;

				// Scales both axes by the same factor so the longer side meets the cap. For
				// example, with a cap of 100 and a native size of 200×50, n is 0.5, giving 100×25.
				float n = itemMaxSize / max;

				image.rectTransform.sizeDelta *= n;
			}
		}
		else
		{
			// A non-zero rate skips the cap and multiplies the native size directly.
			image.rectTransform.sizeDelta *= rate;
		}
	}

	public static bool IsPointerOverUIObject() 
	{
		PointerEventData eventDataCurPos = new PointerEventData(EventSystem.current);
		eventDataCurPos.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

		List<RaycastResult> pResults = new List<RaycastResult>();

		// Any raycast hit at the mouse position counts as over UI, whatever the target.
		EventSystem.current.RaycastAll(eventDataCurPos, pResults);

		if (pResults.Count > 0)
			return true;
		else
			return false;
    }

	/// <summary>
	/// Expects RRGGBB or RRGGBBAA digits with no prefix. Alpha defaults to 255. For example,
	/// "FF8000" gives r=255, g=128 and b=0, fully opaque.
	/// </summary>
	static public Color hexToColor(string hex)
	{
		byte a = 0xff;
		byte r = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber);
		byte g = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber);
		byte b = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber);
		if (hex.Length == 8) a = byte.Parse(hex.Substring(6, 2), NumberStyles.HexNumber);
		return new Color32(r, g, b, a);
	}

	public static void SetImageNativeFixedSize(Image image, float ItemMaxSize, float rate = 0f)
	{
		image.SetNativeSize();

		if(rate == 0f)
		{
			if (image.rectTransform.sizeDelta.x > ItemMaxSize || image.rectTransform.sizeDelta.y > ItemMaxSize)
			{
				float max = image.rectTransform.sizeDelta.x > image.rectTransform.sizeDelta.y ? image.rectTransform.sizeDelta.x : image.rectTransform.sizeDelta.y;

				float n = ItemMaxSize / max;

				image.rectTransform.sizeDelta *= n;
			}
		}
		else
		{
			image.rectTransform.sizeDelta *= rate;
		}

	}
}
