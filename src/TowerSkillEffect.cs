/*
 * Radius collider and owning tower that skill effects read in Start.
 */
using UnityEngine;

public class TowerSkillEffect : MonoBehaviour 
{
	[HideInInspector]
	public CircleCollider2D radiusCollider;
	[HideInInspector]
	public Tower tower;
}
