using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The player on the menu's inventory screen: its cards, its slots, and the drag of a card onto a
/// slot.
/// </summary>
public static class InventoryScreen
{
    /// <summary>The cards of the open page.</summary>
    public static PartUI[] Cards(InventoryMainUI screen)
    {
        return screen.m_PartUIGroup.GetComponentsInChildren<PartUI>();
    }

    /// <summary>The screen's part of this type that answers the match (a slot, a display, a sort button).</summary>
    public static T Part<T>(InventoryMainUI screen, Func<T, bool> match) where T : Component
    {
        return screen.GetComponentsInChildren<T>(true).Single(match);
    }

    public static SlotAreaUI Slot(InventoryMainUI screen, EPartSlot partSlot)
    {
        return Part<SlotAreaUI>(screen, slot => slot.m_PartSlot == partSlot);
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
