using UnityEngine;

/// <summary>
/// Saved robot record. Totals are summed from the equipped parts.
/// </summary>
[System.Serializable]
public struct MachineStruct
{
    public string m_Name;
    public string m_OwnerName;

    public BasePartDataStruct m_Core;
    public BasePartDataStruct m_Head;
    public BasePartDataStruct m_Arm;
    public BasePartDataStruct m_Leg;
    public BasePartDataStruct m_LWeapon;
    public BasePartDataStruct m_RWeapon;
    public BasePartDataStruct m_LShoulderWeapon;
    public BasePartDataStruct m_RShoulderWeapon;
    public BasePartDataStruct m_Chip;
    public BasePartDataStruct m_Chip2;
    public BasePartDataStruct m_Chip3;

    public bool m_IsRealPlayerData;


    public int m_CustomHP;
    public int m_CustomEN;
    public int m_CustomENMax;
    public int m_CustomAtkTotal;

    public int m_CustomLWeaponAtk;
    public int m_CustomRWeaponAtk;
    public int m_CustomLShoulderWeaponAtk;
    public int m_CustomRShoulderWeaponAtk;

    /// <summary>
    /// Gives every slot a new part so the totals below can be called on a machine with nothing
    /// equipped.
    /// </summary>
    public void CreateEmptyParts()
    { 
        m_Core = new BasePartDataStruct();
        m_Head = new BasePartDataStruct();
        m_Arm = new BasePartDataStruct();
        m_Leg = new BasePartDataStruct();
        m_LWeapon = new BasePartDataStruct();
        m_RWeapon = new BasePartDataStruct();
        m_LShoulderWeapon = new BasePartDataStruct();
        m_RShoulderWeapon = new BasePartDataStruct();
        m_Chip = new BasePartDataStruct();
        m_Chip2 = new BasePartDataStruct();
        m_Chip3 = new BasePartDataStruct();
    }

    /// <summary>
    /// Weapons add no HP. Health comes from core, head, arm, leg and the three chips.
    /// </summary>
    public int GetHPTotal()
    {
        int sum = 0;
        sum += m_Core.GetHPTotal();
        sum += m_Head.GetHPTotal();
        sum += m_Arm.GetHPTotal();
        sum += m_Leg.GetHPTotal();
        //LWeapon, RWeapon don't have their own HP total
        sum += m_Chip.GetHPTotal();
        sum += m_Chip2.GetHPTotal();
        sum += m_Chip3.GetHPTotal();
        return sum;
    }

    /// <summary>
    /// EnergyMax basically defines How much the Total Energy we Have
    /// </summary>
    public int GetEnergyMaxTotal()
    {
        int sum = 0;
        sum += m_Core.GetEnergyTotal();
        return sum;
    }

    /// <summary>
    /// Energy Basically used for special mode, if we Have more than 100 energy, we are Able to Activate it
    /// Please don't use this for total energy amount (Including Weapon)
    /// </summary>
    public int GetEnergyTotal()
    {
        int sum = 0;
        sum += GetEnergyMaxTotal();
        sum += m_LWeapon.GetEnergyTotal();
        sum += m_RWeapon.GetEnergyTotal();
        sum += m_LShoulderWeapon.GetEnergyTotal();
        sum += m_RShoulderWeapon.GetEnergyTotal();
        sum += m_Chip.GetEnergyTotal();
        sum += m_Chip2.GetEnergyTotal();
        sum += m_Chip3.GetEnergyTotal();
        return sum;
    }

    public int GetAtkTotal()
    {
        int sum = 0;
        sum = m_LWeapon.GetAtkPowerTotalBasedOnWeight() + m_RWeapon.GetAtkPowerTotalBasedOnWeight();
        // An empty shoulder weapon (None) adds no attack. The hand weapons are always counted,
        // whatever their index.
        if (m_LShoulderWeapon != null)
        {
            if(m_LShoulderWeapon.m_WeaponIndex != EWeapon.None)
            {
                sum += m_LShoulderWeapon.GetAtkPowerTotalBasedOnWeight();
            }
        }
        if (m_RShoulderWeapon != null)
        {
            if (m_RShoulderWeapon.m_WeaponIndex != EWeapon.None)
            {
                sum += m_RShoulderWeapon.GetAtkPowerTotalBasedOnWeight();
            }
        }

        return sum;
    }
}
