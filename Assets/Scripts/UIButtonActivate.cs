/*
 * When clicked, sets the target object active or inactive according to state, then optionally
 * prints a digit for targets named item1 to item6.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;
	public bool state = true;
	public bool myClick = false;
	
	void OnClick ()
	{
		if (target != null){

			NGUITools.SetActive(target, state);

			// Activation already happened above, so myClick only gates printing; other target
			// names print nothing.
			if(!myClick){
				return;
			}

			switch(target.name){
			case "item1":
				print("1");
				break;
			case "item2":
				print("2");
				break;
			case "item3":
				print("3");
				break;
			case "item4":
				print("4");
				break;
			case "item5":
				print("5");
				break;
			case "item6":
				print("6");
				break;
			}
		}
	}


}
