/*
 * Runs on each dropped piece. While its aktscore is 0 it takes the current click.score, then
 * reports its x as aktX or lastX for scoring. When the piece drops below its expected height it
 * sets the shared fail flag.
 */
using System;
using UnityEngine.Serialization;
using UnityEngine;
using System.Runtime.CompilerServices;
[Serializable]
public class floorPos : MonoBehaviour
{
	public int aktscore;
	[NonSerialized]
	public static int fail;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (this.aktscore == 0)
		{
			this.aktscore = click.score;
		}
		if (this.aktscore == click.score)
		{
			click.aktX = this.transform.position.x;
		}
		if (this.aktscore == click.score - 1)
		{
			click.lastX = this.transform.position.x;
		}
		// For aktscore 2 the fail band is y strictly between -3.8 and -2.8.
		if (this.transform.position.y < -5 + (this.aktscore * 1.1f))
		{
			if (this.transform.position.y > -6 + (this.aktscore * 1.1f))
			{
				fail = 1;
			}
		}
	}
}
