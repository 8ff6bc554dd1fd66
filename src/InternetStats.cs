/*
 * Tracks whether the device has internet access: Awake publishes the component through the static
 * Instance, and Start calls CheckConnection once, which sets Online from Unity's reachability
 * value.
 */
using UnityEngine;

public class InternetStats : MonoBehaviour {

	private string m_ReachabilityText;

	public static InternetStats Instance;

	public bool Online;

	private void Awake() {
		Instance = this;
	}

	private void Start() {
		CheckConnection ();
	}

	/// <summary>
	/// Both reachable states set Online true; call again to refresh it.
	/// </summary>
	public void CheckConnection()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			m_ReachabilityText = "Not Reachable.";
			Online = false;
		}
		else if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
		{
			m_ReachabilityText = "Reachable via carrier data network.";
			Online = true;
		}
		else if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
		{
			m_ReachabilityText = "Reachable via Local Area Network.";
			Online = true;
		}
	}

}
