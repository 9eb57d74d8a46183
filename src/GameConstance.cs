/*
 * Fixed distance limits that GameMan uses to scale controller input into arm reach.
 */
using UnityEngine;

public class GameConstance{

	public const float maxControllerDis   = 70f;
	public const float maxArmDis          = 110f;

}
