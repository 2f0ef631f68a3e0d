/*
 * Keeps references to the scene's CurverSetter and ItemPowerUpManager, searching the scene in
 * Awake only for those left unassigned.
 */
using UnityEngine;

public class SuperManager : MonoBehaviourSingleton<SuperManager> {

	public CurverSetter CurverSetterIns;
	public ItemPowerUpManager ItemPowerUpManagerIns;

	void Awake()
	{
		base.Awake ();

		if(CurverSetterIns==null)
			CurverSetterIns = GameObject.FindObjectOfType<CurverSetter>();

		if(ItemPowerUpManagerIns==null)
			ItemPowerUpManagerIns = GameObject.FindObjectOfType<ItemPowerUpManager>();
	}
}
