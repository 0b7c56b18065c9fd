/*
 * Counts time against a timeout. Callers feed it frame deltas through updateTimer, poll isDone or
 * isSemiDone, and call resetTimer to restart from zero. Both checks use a strict greater-than, so
 * with timeout 2, isDone is still false at exactly 2.
 */
using UnityEngine;


[System.Serializable]
public class timer {
	
	//Fonctions
	public virtual bool isDone()
	{
		return acc>timeout;
	}
	
	public virtual bool isSemiDone()
	{
		return acc>timeout/2;
	}
	
	public virtual void resetTimer()
	{
		acc=0;
	}
	
	public virtual void updateTimer(float deltaTime)
	{
		acc = acc+deltaTime;
	}
	
	public virtual void setTimeout(float timeout)
	{
		this.timeout=timeout;
	}
	
	public virtual float getTimeout()
	{
		return timeout;
	}
	
	public virtual float getTimer()
	{
		return acc;
	}
	
	public virtual float setTimer(float acc)
	{
		this.acc = acc;
		return 0;
	}
	
	//Variables
	public	float		acc;
	public	float		timeout;
	
	//Constructor
	
	public	timer()
	{
		// timeout is still zero here, so acc becomes 1 and the timer already reads as done.
		acc = timeout+1;
	}
	
	public	timer(float timeout)
	{
		this.timeout=timeout;
		// Starting one past the timeout makes a new timer done at once: timeout 2 gives acc 3.
		acc = timeout+1;
	}
	
	public	timer(float timeout, bool done)
	{
		this.timeout=timeout;
		if (done)
		acc = timeout+1;
		else
		acc=0;
	}
}
