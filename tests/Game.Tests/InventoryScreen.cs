using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The menu's inventory screen as the scene holds it (pages, card list, side card, dragged card),
/// its slots, and the player's drag of a card onto a slot.
/// </summary>
public static class InventoryScreen
{
    public static InventoryMainUI Build()
    {
        PartImage_ScriptableObject images = new PartImage_ScriptableObject
        {
            m_WeaponImageList = Sprites(typeof(EWeapon)), m_CoreImageList = Sprites(typeof(ECore)),
            m_HeadImageList = Sprites(typeof(EHead)), m_ArmImageList = Sprites(typeof(EArm)),
            m_LegImageList = Sprites(typeof(ELeg)), m_ChipImageList = Sprites(typeof(EChip)),
        };
        return EngineHost.Spawn<InventoryMainUI>("InventoryScreen", screen =>
        {
            screen.m_ScreenGroup = Child("ScreenGroup", screen.transform);
            screen.m_GroupList = Enum.GetNames(typeof(EInventoryIndex)).Select(n => Child(n, screen.m_ScreenGroup.transform)).ToList();
            screen.m_PartUIGroup = Child("PartList", screen.m_ScreenGroup.transform).transform;
            screen.m_PartUIPrefab = Card("PartUI", false, null, images);
            screen.m_PartUIPrefab.gameObject.SetActive(false);
            screen.m_SidePartUI = Card("SidePartUI", true, screen.m_ScreenGroup.transform, images);
            screen.m_DraggedPartUI = Card("DraggedPartUI", false, screen.transform, images);
        });
    }

    static List<Sprite> Sprites(Type partEnum)
    {
        return Enum.GetNames(partEnum).Select(n => new Sprite { name = n }).ToList();
    }

    public static GameObject Child(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        return go;
    }

    /// <summary>
    /// A part card with every text, image and group its inspector names; child 0 is the look of
    /// the dragged copy.
    /// </summary>
    static PartUI Card(string name, bool isSideUI, Transform parent, PartImage_ScriptableObject images)
    {
        return EngineHost.Spawn<PartUI>(name, card =>
        {
            Child("DragShadow", card.transform);
            card.m_IsSideUI = isSideUI;
            card.m_ImageList = images;
            foreach (FieldInfo field in typeof(PartUI).GetFields())
            {
                if (field.FieldType == typeof(TextMeshProUGUI) || field.FieldType == typeof(Image))
                    field.SetValue(card, Child(field.Name, card.transform).AddComponent(field.FieldType));
                else if (field.FieldType == typeof(GameObject))
                    field.SetValue(card, Child(field.Name, card.transform));
            }
            card.m_StarUI = EngineHost.Spawn<StarUI>("Stars", stars =>
            {
                stars.m_StarGroup = Enumerable.Range(1, 5).Select(i => Child(i + " stars", stars.transform)).ToList();
                stars.m_ColorList = Enumerable.Repeat(Color.white, 5).ToList();
                stars.m_StarImages = new List<Image>();
            }, card.transform);
        }, parent);
    }

    /// <summary>The cards of the open page.</summary>
    public static PartUI[] Cards(InventoryMainUI screen)
    {
        return screen.m_PartUIGroup.GetComponentsInChildren<PartUI>();
    }

    public static SlotAreaUI Slot(InventoryMainUI screen, EPartSlot partSlot)
    {
        return EngineHost.Spawn<SlotAreaUI>(partSlot + "Slot", slot =>
        {
            slot.m_InventoryMainUI = screen;
            slot.m_PartSlot = partSlot;
        });
    }

    /// <summary>
    /// Presses a card, moves the pointer up past the drag distance, enters the target (a slot or
    /// the side card, or none), and releases there.
    /// </summary>
    public static void DragCard(PartUI card, Behaviour target, Action whileOver = null)
    {
        Input.mousePosition = new Vector3(400f, 300f, 0f);
        card.OnPress();
        Input.mousePosition = new Vector3(400f, 600f, 0f);
        EngineHost.Step();
        target?.Send("HoverToEquipSlotArea");
        whileOver?.Invoke();
        card.OnRelease();
        target?.Send("ExitEquipSlotArea");
        EngineHost.Step();
        Assert.Empty(EngineHost.Errors);
    }
}
