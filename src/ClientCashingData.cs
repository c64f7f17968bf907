/*
 * Holds client-side cached data. Friend and NPC entries are kept as raw byte arrays under string
 * and int keys.
 */
using System.Collections.Generic;
using UnityEngine;
using SuperAwesome;
using SuperAwesome.Library;
using Random = System.Random;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.IO.Compression;
using System.Security.Cryptography;
using System;
using ProtoBuf;
using BPCore.Logic;

[Serializable]
public class ClientCashingData
{
	public Dictionary<string, byte[]> FriendsInfoDict;
	public Dictionary<int, byte[]> NPCDataDict;
	public int MapStageHalfIndex;
	/// <summary>
	/// Creates empty dictionaries so callers can add entries without null checks. The index starts
	/// at 0.
	/// </summary>
	public ClientCashingData()
	{
		MapStageHalfIndex = 0;
		FriendsInfoDict = new Dictionary<string, byte[]>();
		NPCDataDict = new Dictionary<int, byte[]>();
	}
}
