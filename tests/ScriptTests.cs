/*
 * Checks the BPUtillity helpers and CharacterSlot, advancing coroutines by calling
 * MonoBehaviour.RunFrame directly. Waits that the helpers time by the real clock get Thread.Sleep
 * between frames, since a large deltaTime alone does not end them. Statics carry state between
 * tests: the coroutine list, every Image ever made for the raycast, and the ClientDataManager
 * singleton.
 */
using System.Threading;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// One class: the tests share the frame loop.
public class ScriptTests
{
	/// <summary>
	/// xUnit builds a new instance per test, so each test gets its own host. The routines it starts
	/// still join the one static list.
	/// </summary>
	private readonly BPUtillity m_host = new GameObject().AddComponent<BPUtillity>();

	[Fact]
	public void SleepEndEventCallsAfterLimitOrAtOnce()
	{
		int calls = 0;
		// A limit of 0 calls back inside StartCoroutine, before any frame.
		m_host.StartCoroutine(BPUtillity.SleepEndEvent(() => calls++, 0f));
		Assert.Equal(1, calls);
		m_host.StartCoroutine(BPUtillity.SleepEndEvent(() => calls++, 0.05f));
		// A whole second of deltaTime does not fire the 0.05 s wait, so it counts real time.
		MonoBehaviour.RunFrame(1f);
		Assert.Equal(1, calls);
		Thread.Sleep(60);
		MonoBehaviour.RunFrame(0f);
		MonoBehaviour.RunFrame(0f);
		Assert.Equal(2, calls);
	}

	[Fact]
	public void LayersReachInactiveDescendantsAndIgnoreNull()
	{
		var root = new GameObject();
		var child = new GameObject();
		child.transform.SetParent(root.transform);
		child.SetActive(false);
		var renderer = child.AddComponent<SpriteRenderer>();
		BPUtillity.SetLayerRecursively(root, 5);
		BPUtillity.SetSortingLayer(root, 7);
		BPUtillity.SetLayerRecursively(null, 5);
		BPUtillity.SetSortingLayer(null, 7);
		Assert.Equal((5, 5, 7), (root.layer, child.layer, renderer.sortingLayerID));
	}

	[Fact]
	public void LocalPositionMoveLandsOnEndThenCalls()
	{
		var transform = new GameObject().transform;
		bool done = false;
		m_host.StartCoroutine(BPUtillity.LocalPositionMove(transform, new Vector3(0, 0, 0), new Vector3(10, 0, 0), 0.5f, () => done = true));
		MonoBehaviour.RunFrame(0.1f);
		// After 0.1 of 0.5 s, x is 10 × 0.1 / 0.5 = 2, compared to three decimals.
		Assert.Equal(2f, transform.localPosition.x, 3);
		// Three 0.2 s frames bring the time to 0.7 s, past the end, so x should be exactly 10.
		for (int i = 0; i < 3; i++) MonoBehaviour.RunFrame(0.2f);
		Assert.Equal(10f, transform.localPosition.x);
		Assert.True(done);
	}

	[Fact]
	public void NewCacheIsEmptyAndCopySharesNothing()
	{
		var cache = new ClientCashingData();
		Assert.Equal(0, cache.MapStageHalfIndex);
		cache.NPCDataDict[1] = new byte[] { 1 };
		var copy = BPUtillity.CopyData<ClientCashingData>(cache);
		// Changing the copy's nested array and adding a friend must leave the source untouched, so
		// the copy has to be deep.
		copy.NPCDataDict[1][0] = 2;
		copy.FriendsInfoDict["ann"] = null;
		Assert.Equal(1, cache.NPCDataDict[1][0]);
		Assert.Empty(cache.FriendsInfoDict);
	}

	[Fact]
	public void ActionEndAnimationWaitsForStateThenItsLength()
	{
		var animator = new GameObject().AddComponent<Animator>();
		bool done = false;
		m_host.StartCoroutine(BPUtillity.ActionEndAnimation(animator, "Attack", () => done = true));
		MonoBehaviour.RunFrame(0f);
		MonoBehaviour.RunFrame(0f);
		Assert.False(done);
		// One frame after the state is set is too early. After 60 ms, past its 0.05 s length, two
		// frames end the wait.
		animator.SetState("Attack", 0.05f);
		MonoBehaviour.RunFrame(0f);
		Assert.False(done);
		Thread.Sleep(60);
		MonoBehaviour.RunFrame(0f);
		MonoBehaviour.RunFrame(0f);
		Assert.True(done);
	}

	[Fact]
	public void NativeSizeIsCappedOrScaled()
	{
		var image = new GameObject().AddComponent<Image>();
		image.sprite = new Sprite { size = new Vector2(200, 50) };
		image.rectTransform.sizeDelta = new Vector2(100, 100);
		// A 200x50 sprite in a 100x100 rect ends at 100x25, half size with its 4:1 shape. Rate 2
		// gives 400x100; fixed size 40 gives 40x10.
		BPUtillity.SetImageNativeSize(image);
		Assert.Equal(new Vector2(100, 25), image.rectTransform.sizeDelta);
		BPUtillity.SetImageNativeSize(image, 2f);
		Assert.Equal(new Vector2(400, 100), image.rectTransform.sizeDelta);
		BPUtillity.SetImageNativeFixedSize(image, 40f);
		Assert.Equal(new Vector2(40, 10), image.rectTransform.sizeDelta);
	}

	[Fact]
	public void PointerIsOverUIOnlyWhereAnImageIs()
	{
		EventSystem.current = new GameObject().AddComponent<EventSystem>();
		var image = new GameObject().AddComponent<Image>();
		image.rectTransform.sizeDelta = new Vector2(100, 100);
		// Images from other tests stay in the static list, so this one sits far away. The point
		// (-4960, -5040) is 40 off on each axis, inside its 50 half-size.
		image.transform.localPosition = new Vector3(-5000, -5000, 0);
		Input.mousePosition = new Vector3(-4960, -5040, 0);
		Assert.True(BPUtillity.IsPointerOverUIObject());
		Input.mousePosition = new Vector3(5000, 5000, 0);
		Assert.False(BPUtillity.IsPointerOverUIObject());
	}

	[Fact]
	public void HexToColorReadsAlphaWhenGiven()
	{
		Assert.Equal(new Color(1f, 128 / 255f, 0f, 1f), BPUtillity.hexToColor("FF8000"));
		// An eighth pair of 80 gives alpha 128/255, about 0.50.
		Assert.Equal(0.5f, BPUtillity.hexToColor("FF800080").a, 2);
	}

	/// <summary>
	/// These slots get no name or skill label, so tests using them rely on Initialize working with
	/// those null.
	/// </summary>
	private static CharacterSlot NewSlot()
	{
		var slot = new GameObject().AddComponent<CharacterSlot>();
		slot.m_characterImage = slot.gameObject.AddComponent<Image>();
		slot.m_selection = new GameObject().AddComponent<Image>();
		slot.m_countText = new GameObject().AddComponent<TextMeshProUGUI>();
		return slot;
	}

	[Fact]
	public void InitializeShowsDataAsBlackSilhouette()
	{
		var slot = NewSlot();
		slot.m_name = new GameObject().AddComponent<TextMeshProUGUI>();
		slot.m_skill = new GameObject().AddComponent<TextMeshProUGUI>();
		slot.SetSelect(true);
		// Initialize should clear the earlier selection and hide the count. It should also show a
		// black image at the size of the 100x100 sprite SpriteManager returns.
		slot.Initialize(2);
		Assert.Equal(("Archer", "Shoots an arrow."), (slot.m_name.text, slot.m_skill.text));
		Assert.Equal(Color.black, slot.m_characterImage.color);
		Assert.Equal(new Vector2(100, 100), slot.m_characterImage.rectTransform.sizeDelta);
		Assert.False(slot.m_selection.gameObject.activeSelf || slot.m_countText.gameObject.activeSelf);
		// Character 3 has no skill, so the skill label keeps Archer's text.
		slot.Initialize(3);
		Assert.Equal(("Slime", "Shoots an arrow."), (slot.m_name.text, slot.m_skill.text));
		slot.SetSelect(true);
		Assert.True(slot.m_selection.gameObject.activeSelf);
	}

	[Fact]
	public void CountsColourImageAndLabel()
	{
		var slot = NewSlot();
		slot.Initialize(1);
		// Count 1 plus one is 2: white image, label shown. Two subtractions then reach 0, black
		// and hidden.
		slot.SetCount(1);
		slot.AddCount();
		Assert.Equal((Color.white, true, "2"), (slot.m_characterImage.color, slot.m_countText.gameObject.activeSelf, slot.m_countText.text));
		slot.SubCount();
		slot.SubCount();
		Assert.Equal((Color.black, false), (slot.m_characterImage.color, slot.m_countText.gameObject.activeSelf));
	}

	[Fact]
	public void OnClickChangesCharacterOnlyWhenOwned()
	{
		var slot = NewSlot();
		slot.Initialize(1);
		slot.OnClick();
		Assert.Null(ClientDataManager.Instance.GetCurrentCharacter());
		slot.SetCount(1);
		slot.OnClick();
		Assert.Equal(1, ClientDataManager.Instance.GetCurrentCharacter().m_id);
		slot.Initialize(2);
		// GameServer answers 2 only if the click's source id matches the 1 it holds.
		slot.OnClick();
		Assert.Equal(2, ClientDataManager.Instance.GetCurrentCharacter().m_id);
	}
}
