/*
 * Component whose Start is empty, so it adds no behaviour to its object.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetName : MonoBehaviour {

	void Start()
	{
	}
}
