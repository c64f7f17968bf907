// Does the engine's part for each helper and the character slot, and prints the results.
using System;
using System.Threading;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// StartCoroutine ignores which component starts it: every routine joins one static list that
// RunFrame resumes.
var host = new GameObject("host").AddComponent<BPUtillity>();
// Each frame sleeps 20 ms of wall time, then advances 0.1 s of deltaTime. Ten frames are then
// about 0.2 s real and 1 s game time, enough for waits timed by the real clock.
void Frames(int count) { for (int i = 0; i < count; i++) { Thread.Sleep(20); MonoBehaviour.RunFrame(0.1f); } }

var start = DateTime.UtcNow;
// The routine runs to its first yield at once. The printed time is wall time since start, so it
// should be a little over 0.1 s.
host.StartCoroutine(BPUtillity.SleepEndEvent(() => Console.WriteLine($"SleepEndEvent(0.1): {(DateTime.UtcNow - start).TotalSeconds:F2}s"), 0.1f));
Frames(10);

var root = new GameObject("root");
var child = new GameObject("child");
child.transform.SetParent(root.transform);
// The child is made inactive to show that both layer helpers still reach it.
child.SetActive(false);
var renderer = child.AddComponent<SpriteRenderer>();
BPUtillity.SetLayerRecursively(root, 5);
BPUtillity.SetSortingLayer(root, 7);
Console.WriteLine($"SetLayerRecursively(5): {root.layer}, inactive child {child.layer}\nSetSortingLayer(7): {renderer.sortingLayerID}");

Console.Write("LocalPositionMove over 0.5s:");
host.StartCoroutine(BPUtillity.LocalPositionMove(root.transform, new Vector3(0, 0, 0), new Vector3(10, 0, 0), 0.5f, () => Console.Write(" done")));
// A 10-unit move over 0.5 s should step 2 units per 0.1 s frame. The sixth frame runs past the
// duration, so the routine can land on the end and print done.
for (int i = 0; i < 6; i++) { MonoBehaviour.RunFrame(0.1f); Console.Write($" {root.transform.localPosition}"); }
Console.WriteLine();

var cache = new ClientCashingData();
cache.FriendsInfoDict["ann"] = new byte[1];
// The copy must not share the dictionary: adding bob should leave the source at one friend.
var copy = BPUtillity.CopyData<ClientCashingData>(cache);
copy.FriendsInfoDict["bob"] = null;
Console.WriteLine($"CopyData: copy {copy.FriendsInfoDict.Count} friends, source {cache.FriendsInfoDict.Count}");

var animator = root.AddComponent<Animator>();
host.StartCoroutine(BPUtillity.ActionEndAnimation(animator, "Attack", () => Console.WriteLine($"ActionEndAnimation: Attack (0.1s) {(DateTime.UtcNow - start).TotalSeconds:F2}s")));
Frames(3);
// Start is reset only once the state is set, so the printed time should be near its 0.1 s length.
// The three frames before it find no state named Attack and keep waiting.
start = DateTime.UtcNow;
animator.SetState("Attack", 0.1f);
Frames(10);

var image = new GameObject("image").AddComponent<Image>();
image.sprite = new Sprite { size = new Vector2(200, 50) };
image.rectTransform.sizeDelta = new Vector2(100, 100);
// Without a rate, the 200x50 sprite is fitted to the 100-wide rect as 100x25. Rate 2 gives
// 400x100.
BPUtillity.SetImageNativeSize(image);
Console.Write($"SetImageNativeSize: 200x50 in 100 {image.rectTransform.sizeDelta}");
BPUtillity.SetImageNativeSize(image, 2f);
Console.WriteLine($", rate 2 {image.rectTransform.sizeDelta}");

EventSystem.current = new GameObject().AddComponent<EventSystem>();
image.transform.localPosition = new Vector3(300, 300, 0);
// The image, now 400x100 centred at (300, 300), spans x 100 to 500. So x 300 hits it, and x 600,
// 300 from the centre against a half-width of 200, misses.
foreach (var x in new[] { 300f, 600f })
{
	Input.mousePosition = new Vector3(x, 300, 0);
	Console.WriteLine($"IsPointerOverUIObject {Input.mousePosition}: {BPUtillity.IsPointerOverUIObject()}");
}

// Six digits give full alpha. An eighth pair of 80 reads as 128/255, about 0.5.
Console.WriteLine($"hexToColor: FF8000 {BPUtillity.hexToColor("FF8000")}, FF800080 {BPUtillity.hexToColor("FF800080")}");

// The 4:1 shape is kept, so 40 gives 40x10.
BPUtillity.SetImageNativeFixedSize(image, 40f);
Console.WriteLine($"SetImageNativeFixedSize(40): {image.rectTransform.sizeDelta}");

cache = new ClientCashingData();
Console.WriteLine($"new ClientCashingData: {cache.FriendsInfoDict.Count} friends, {cache.NPCDataDict.Count} NPCs, index {cache.MapStageHalfIndex}");

var slot = new GameObject("slot").AddComponent<CharacterSlot>();
slot.m_characterImage = slot.gameObject.AddComponent<Image>();
slot.m_selection = new GameObject().AddComponent<Image>();
slot.m_countText = new GameObject().AddComponent<TextMeshProUGUI>();
slot.m_name = new GameObject().AddComponent<TextMeshProUGUI>();
slot.m_skill = new GameObject().AddComponent<TextMeshProUGUI>();
// The current id prints as nothing while no character is set.
void Show(string step) => Console.WriteLine($"{step}: {slot.m_name.text} / {slot.m_skill.text}, {slot.m_characterImage.color} {slot.m_characterImage.rectTransform.sizeDelta}, "
	+ $"selected {slot.m_selection.gameObject.activeSelf}, count {(slot.m_countText.gameObject.activeSelf ? slot.m_countText.text : "hidden")}, current {ClientDataManager.Instance.GetCurrentCharacter()?.m_id}");
slot.Initialize(1); Show("Initialize(1)");
// Character 3 has no skill, so the skill label keeps character 1's text.
slot.Initialize(3); Show("Initialize(3), no skill");
slot.SetSelect(true); Show("SetSelect(true)");
slot.SetSelect(false); Show("SetSelect(false)");
// With a count of 0, the click should leave the current character unset.
slot.OnClick(); Show("OnClick, count 0");
slot.SetCount(2); Show("SetCount(2)");
slot.AddCount(); Show("AddCount");
slot.OnClick(); Show("OnClick");
slot.Initialize(1); slot.OnClick(); Show("Initialize(1), OnClick");
// Zero should turn the image black again and hide the count.
slot.SetCount(0); Show("SetCount(0)");
