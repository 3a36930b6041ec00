/*
 * Keeps one equipment slot display in step with the player's equipped parts. Each instance is set
 * up for one part type and one weapon or chip slot. EvaluatePartImage ignores parts that don't
 * match it, and otherwise shows the part's sprite and name, or the default texts when the slot is
 * empty. The display refreshes on each equip event and once for all seven stored parts when game
 * data finishes loading; the listeners are removed when the scene changes.
 */
using UnityEngine.UI;

using UnityEngine;

public class UIEquipPartListener : MonoBehaviour
{
    public PartImage_ScriptableObject m_ImageList;
    public EPartSlot m_PartType;
    public EPartSlot m_WeaponSlot;
    public EPartSlot m_ChipSlot;
    public Image m_Image;
    public TMPro.TextMeshProUGUI m_TextTop;
    public TMPro.TextMeshProUGUI m_TextBtm;

    private string m_DefaultTextTop;
    private string m_DefaultTextBtm;

    private void Start()
    {
        // Keeps the texts set up in the scene so that an emptied slot can be returned to them.
        m_DefaultTextTop = m_TextTop.text;
        m_DefaultTextBtm = m_TextBtm.text;
    }

    private void Awake()
    {
        // These registrations are paired with the removals in CPlayer_OnChangeScene, not with
        // OnDisable.
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            // Register to events
            CEventManager.AddListener<CEventPlayer_OnEquipPart>(CPlayer_OnOnEquipPart);
            CEventManager.AddListener<CEventPlayer_GameDataFinishLoaded>(CPlayer_OnStartGame);
            CEventManager.AddListener<CEventPlayer_ChangeScene>(CPlayer_OnChangeScene);
        }
    }

    private void OnDisable()
    {
        if (Application.isPlaying == false && Application.isMobilePlatform == false)
            return;
    }

    private void CPlayer_OnChangeScene(CEventPlayer_ChangeScene evt)
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            // Unregister
            CEventManager.RemoveListener<CEventPlayer_OnEquipPart>(CPlayer_OnOnEquipPart);
            CEventManager.RemoveListener<CEventPlayer_GameDataFinishLoaded>(CPlayer_OnStartGame);
            CEventManager.RemoveListener<CEventPlayer_ChangeScene>(CPlayer_OnChangeScene);
        }
    }

    private void EvaluatePartImage(BasePartDataStruct partData)
    {
        // Parts of another type are skipped, so every listener can get every equip event and only
        // the matching slot reacts.
        if (partData.m_PartType != m_PartType)
            return;

        // Weapon
        if (partData.m_PartType == EPartSlot.Weapon)
        {
            if (partData.m_WeaponSlot == m_WeaponSlot)
            {
                if (partData.m_WeaponIndex == EWeapon.None)
                {
                    // Just name no texture
                    m_Image.gameObject.SetActive(false);

                    m_TextTop.text = m_DefaultTextTop;
                    m_TextBtm.text = m_DefaultTextBtm;
                }
                else
                {
                    m_Image.gameObject.SetActive(true);
                    // The enum value is used directly as the index, so the sprite list must follow
                    // EWeapon's order; a weapon whose value is 3 shows the fourth sprite.
                    m_Image.sprite = m_ImageList.m_WeaponImageList[(int)partData.m_WeaponIndex];

                    m_TextTop.text = "";
                    m_TextBtm.text = partData.GetName();
                }
            }
        }
        // Chip
        else if (partData.m_PartType == EPartSlot.Chip)
        {
            if (partData.m_ChipSlot == m_ChipSlot)
            {
                if (partData.m_ChipIndex == EChip.None)
                {
                    // Just name no texture
                    m_Image.gameObject.SetActive(false);

                    m_TextTop.text = m_DefaultTextTop;
                    m_TextBtm.text = m_DefaultTextBtm;
                }
                else
                {
                    m_Image.gameObject.SetActive(true);
                    // The same indexing rule applies to chips, with m_ChipImageList ordered like
                    // EChip.
                    m_Image.sprite = m_ImageList.m_ChipImageList[(int)partData.m_ChipIndex];

                    m_TextTop.text = "";
                    m_TextBtm.text = partData.GetName();
                }
            }
        }
    }

    private void CPlayer_OnOnEquipPart(CEventPlayer_OnEquipPart evt)
    {
        EvaluatePartImage(evt.m_PartData);
    }

    private void CPlayer_OnStartGame(CEventPlayer_GameDataFinishLoaded evt)
    {
        // Each stored part goes through the same filter, so only the one that matches this
        // listener's type and slot changes the display.
        EvaluatePartImage(CPlayerData.LWeapon);
        EvaluatePartImage(CPlayerData.RWeapon);
        EvaluatePartImage(CPlayerData.LShoulderWeapon);
        EvaluatePartImage(CPlayerData.RShoulderWeapon);
        EvaluatePartImage(CPlayerData.Chip);
        EvaluatePartImage(CPlayerData.Chip2);
        EvaluatePartImage(CPlayerData.Chip3);

    }
}
