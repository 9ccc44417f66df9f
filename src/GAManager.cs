using UnityEngine;

// The analytics service is not rebuilt: design events go to the log.
public class GAManager : SingeltonBase<GAManager> {
	public void LogDesignEvent(string e) {
		Debug.Log("GA " + e);
	}
}
