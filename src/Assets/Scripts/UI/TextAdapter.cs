/*
 * Hands the text set on it to the sibling UI Text, so that scripts set texts in one way.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.UI
{
	[RequireComponent(typeof(Text))]
	public class TextAdapter : MonoBehaviour
	{
		public string text
		{
			get { return GetComponent<Text>().text; }
			set { GetComponent<Text>().text = value; }
		}
	}
}
