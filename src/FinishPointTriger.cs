/*
 * Checkpoint that ends the race when anything enters its trigger.
 */
using UnityEngine;

public class FinishPointTriger : BasePointTriger {

	protected override void PointTrigered()
	{
		GamePlayController.Instance.FinishRace();
	}

}
