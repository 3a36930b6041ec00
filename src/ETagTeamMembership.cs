/*
 * Tag-team role: creator or joiner, each of which can also be in a pending state.
 */
using UnityEngine;


public enum ETagTeamMembership
{
	None,
	Creator,
	Joiner,
	PendingCreator,
	PendingJoiner
}
