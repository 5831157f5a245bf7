/*
 * Tints the attached sprite red for short timed pulses, run as a coroutine so that each wait
 * spreads across frames.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class RedFlash : MonoBehaviour
{
  
    private SpriteRenderer sp;
   
   
	
	void Start ()
    {

        sp = gameObject.GetComponent<SpriteRenderer>();
    }
    void Update ()
    {
    }

	public void SmallFlash()
	{
        Flash(1, 0.25f, 0.15f);
    }

	public void LargeFlash()
	{
        Flash(3, 0.05f, 0.1f);
    }
	

	public  void Flash(int flashcount , float TimeBetween , float duration)
	{
		StartCoroutine(runflash(flashcount,TimeBetween,duration));
	}
	
	/// <summary>
	/// Each pass stays red for duration, then white for TimeBetween; LargeFlash gives 3 × (0.1 +
	/// 0.05) = 0.45 seconds in all.
	/// </summary>
	IEnumerator runflash(int flashcount , float TimeBetween , float duration)
	{
	    for (int i=0 ; i<flashcount;i++)
		{
			sp.color = Color.red;
			
			yield return new WaitForSeconds(duration);
			// Sets the sprite to plain white, not to whatever colour it had before.
			sp.color = Color.white;
			
			yield return new WaitForSeconds(TimeBetween);
		}
    }
}
