using UnityEngine;

[System.Serializable]
public class vp_ItemType : ScriptableObject
{
	public string DisplayName;
	public string Description;
	public string IndefiniteArticle = "a";
	public Texture2D Icon;
	public float Space;

	/// <summary>
	/// used by the HUDs etc to reference this item with an indefinite article
	/// </summary>
	[SerializeField]
	public string DisplayNameFull
	{
		get
		{
			// Built on every read, e.g. article "an" and name "Apple" give "an Apple", so the
			// article must suit the name.
			return IndefiniteArticle + " " + DisplayName;
		}
	}
}
