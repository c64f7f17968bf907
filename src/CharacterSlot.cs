/*
 * Shows one character's image, name and skill description in a slot, and keeps a count of how many
 * of that character the player owns. Initialize fills the labels from the logic data tables. The
 * count setters then recolour the image and show or hide the count label. A click asks the network
 * layer to swap the current character for this one, but only when the count is positive.
 */
using BPCore.Logic;
using SuperAwesome.Library;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CharacterSlot : MonoBehaviour
{
	public Image    m_characterImage;
	public TextMeshProUGUI    m_countText;
	public TextMeshProUGUI    m_name;
	public TextMeshProUGUI    m_skill;
	public Image              m_selection; // 선택 표시.

	/// <summary>
	/// Initialize does not reset this, so the count survives re-initialisation until a setter runs.
	/// </summary>
	private int m_count;
	private int m_id;

	public int Count => m_count;
	public int ID => m_id;

	public void Initialize(int id)
	{
		m_id = id;

		CharacterData data = TMonoSingleton<LogicDataManager>.Instance.CharacterDataStorage.GetCharacterData(m_id);
		SkillData skilldata = TMonoSingleton<LogicDataManager>.Instance.SkillDataStorage.GetSkillData(data);
		Sprite sprite = TMonoSingleton<SpriteManager>.Instance.GetCharacterSprite(data.image);

		if(m_characterImage != null)
		{
			m_characterImage.sprite = sprite;
			// Starts as a black silhouette. RefreshCount turns it white once the count is
			// positive.
			m_characterImage.color = Color.black;
			m_characterImage.SetNativeSize();
		}

		if(m_name != null)
		{
			m_name.text = TMonoSingleton<LogicDataManager>.Instance.StringBagStorage.GetString(data.name);
		}

		if(skilldata != null && m_skill != null)
		{
			m_skill.text = TMonoSingleton<LogicDataManager>.Instance.StringBagStorage.GetString(skilldata.description);
		}

		if(m_selection != null) m_selection.gameObject.SetActive(false);
		if(m_countText != null) m_countText.gameObject.SetActive(false);
	}

	public void SetSelect(bool selected)
	{
		m_selection.gameObject.SetActive(selected);
	}

	public void AddCount()
	{
		++m_count;
		RefreshCount();
	}

	public void SetCount(int count)
	{
		m_count = count;
		RefreshCount();
	}

	public void SubCount()
	{
		--m_count;
		RefreshCount();
	}

	/// <summary>
	/// With a count of 0 or less the slot looks unowned: a black image and a hidden label.
	/// Otherwise it shows a white image and the number.
	/// </summary>
	private void RefreshCount()
	{
		if(m_count <= 0)
		{
			m_characterImage.color = Color.black;

			if(m_countText != null) m_countText.gameObject.SetActive(false);
		}
		else
		{
			m_characterImage.color = Color.white;

			if(m_countText != null)
			{
				m_countText.gameObject.SetActive(true);
				m_countText.text = m_count.ToString();
			}
		}
	}

	public void OnClick()
	{
		// Unowned slots ignore clicks.
		if(m_count <= 0) return;

		var curCharacter = ClientDataManager.Instance.GetCurrentCharacter();
		
		// 0 is sent as the source ID when there is no current character.
		int srcID = 0;
		if (curCharacter != null)
			srcID = curCharacter.m_id;

		TMonoSingleton<BPNetworkManager>.Instance.ChangeCharacter(srcID, m_id);
	}

}
