using TMPro;
using UnityEngine;

public class CrateBoxShopScreen : MonoBehaviour
{
	/// <summary>
	/// Starts hidden. CloseScreen also plays its chime sound here.
	/// </summary>
	private void Awake()
	{
		this.CloseScreen();
	}

	public void OpenScreen(int crateIndex)
	{
		CEventManager.QueueEvent(new CEventPlayer_OnOpenCrateBoxCoinShopScreen());
		this.m_CurrentSelectedIndex = crateIndex;
		this.m_ScreenGroup.SetActive(true);
	}

	public void CloseScreen()
	{
		SoundManager.PlayAudio("SFX_UIChime2", 1f, 1f);
		this.m_ScreenGroup.SetActive(false);
	}

	/// <summary>
	/// The price is 6000 coins. Coins are taken through a queued event, but the crate is added
	/// right away; with every slot full nothing is bought.
	/// </summary>
	public void BuyCrateButton()
	{
		if (CPlayerData.m_IsCrateSlotFull)
		{
			this.CloseScreen();
		}
		else if (CPlayerData.CoinAmount >= 6000)
		{
			CEventManager.QueueEvent(new CEventPlayer_OnBuyCrateBoxWithCoins());
			CEventManager.QueueEvent(new CEventPlayer_AddCoin(-6000));
			this.m_CrateBoxManager.OnPressBuyCrateBoxButton(this.m_CurrentSelectedIndex);
			this.CloseScreen();
		}
		else
		{
			CEventManager.QueueEvent(new CEventPlayer_NotEnoughCoin());
		}
	}

	public CrateBox m_CrateBoxManager;

	public GameObject m_ScreenGroup;

	private int m_CurrentSelectedIndex;
}
