/*
 * Calls a named method on a target component when an NGUI input event matches the chosen trigger.
 * With a non-empty parameter it sends that string through SendMessage; otherwise it uses Invoke
 * with zero delay, which passes no arguments.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button Invoke")]
public class UIButtonInvoke : MonoBehaviour
{
	public MonoBehaviour target;
	
	public string functionName;
	
	public string functionParam = string.Empty;

	public enum Trigger
	{
		OnClick,
		OnPress,
		OnRelease,
		OnDoubleClick,
	}
	
	public Trigger trigger = Trigger.OnClick;

	void OnPress (bool isPressed)
	{				
		if (enabled)
		{
			// OnPress arrives for both press and release, so isPressed decides which trigger
			// applies.
			if (isPressed && trigger == Trigger.OnPress || !isPressed && trigger == Trigger.OnRelease)
			{
				FunctionCall();
			}
		}
	}

	void OnClick ()
	{
		if (enabled && trigger == Trigger.OnClick)
		{
			FunctionCall();
		}
	}

	void OnDoubleClick ()
	{
		if (enabled && trigger == Trigger.OnDoubleClick)
		{
			FunctionCall();
		}
	}
	
	void FunctionCall(){
		if (!string.IsNullOrEmpty(functionParam)){
			
			target.SendMessage(functionName, functionParam);	
			
		}else{
			
			target.Invoke(functionName, 0);
		}		
	}
}
