/// <summary>
/// Registers a halo with GameManager at start and colours its circle by index: the first is green
/// and the current target, the second yellow, and later ones hidden.
/// </summary>
public class PassHalo : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject circle;
	public int index = 1;
	public PassHalo ()
	{
	}
	private void Start ()
	{
		// Index is 1-based, so index 1 fills slot 0.
		GameManager.sharedInstance.passhalos [index - 1] = base.gameObject;
		UnityEngine.Material material = this.circle.GetComponent<UnityEngine.Renderer> ().material;
		if (this.index == 1) {
			material.color = UnityEngine.Color.green;
			GameManager.sharedInstance.currentTarget = base.gameObject;
		} else {
			if (this.index == 2) {
				material.color = UnityEngine.Color.yellow;
			} else {
				base.gameObject.SetActive (false);
			}
		}
	}
}
