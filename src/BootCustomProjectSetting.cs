/*
 * Holds a CustomProjectSetting reference, editable in the Inspector and through the public
 * property; the component also runs in edit mode.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Utage;

 [ExecuteInEditMode]
[AddComponentMenu("Utage/Lib/Other/BootCustomProjectSetting")]
public class BootCustomProjectSetting : MonoBehaviour 
{
	/// <summary>
	/// カスタムプロジェクトデータ
	/// </summary>
	[SerializeField]
	CustomProjectSetting customProjectSetting;
	public CustomProjectSetting CustomProjectSetting { get { return customProjectSetting; } set { customProjectSetting = value; } }
}
