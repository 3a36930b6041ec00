/*
 * Stores the RobotCharacter that owns this object, set through Init or directly through the public
 * field.
 */
using UnityEngine;

public class HurtBox : MonoBehaviour {
    public RobotCharacter m_Owner;
	
	public void Init(RobotCharacter owner) {
		m_Owner = owner;
	}
}
