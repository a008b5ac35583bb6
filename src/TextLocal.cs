/*
 * Localises a label on Awake. It looks up KeyString and writes the result into a Text component
 * or, if there is none, a TextMeshProUGUI.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using KWCore;

public class TextLocal : MonoBehaviour
{
	[SerializeField]
	private string KeyString;

	[SerializeField]
	private string KeyStringValue;

	private void Awake()
	{
		if (KeyString != string.Empty)
		{
			CheckEllavioSDK.CheckOnScreen();
			string localisedString = Umbrella.Instance.Localisation.GetLocalisedString(KeyString);
			// An empty lookup result leaves the label's existing text as it is.
			if (localisedString != string.Empty)
			{
				Text text = base.gameObject.GetComponent<Text>();
				if (text != null)
				{
					text.text = localisedString;
				}
				else
				{
					TextMeshProUGUI textMesh = base.gameObject.GetComponent<TextMeshProUGUI>();
					if (textMesh != null)
					{
						textMesh.text = localisedString;
					}
				}
			}
		}
		else
		{
			Debug.LogWarning("---- No Keys: " + base.transform.parent.name);
		}
	}
}
