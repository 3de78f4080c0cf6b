/*
 * While shouldEmitThreats is set, each frame may move one docile, available threat into the
 * threatening state. Threats are sorted by state first. Nothing is emitted while any threat is
 * activated, or while as many threats as the static difficulty already threaten, and pit traps
 * face extra limits. ActiveCount counts the threatening ones and skips null slots.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ThreatManager : MonoBehaviour {
	public Threat[] threats;
	private float timeSinceLastThreat;
	public bool shouldEmitThreats;
	
	
	[System.NonSerialized]
	public static int difficulty = 1;
	
	public virtual int ActiveCount() {
		var count = 0;
		foreach (Threat threat in threats) {
			if (threat != null && threat.state == Threat.STATE_THREATENING) count++;
		}
		return count;
	}
	
	public virtual void Update() {
		if (!shouldEmitThreats) return;
		
		timeSinceLastThreat += Time.deltaTime;
		
		// The chance to go on grows with the time since the last emission: after 0.1 s it is 0.4,
		// and from 0.25 s the check always passes.
		if (Random.value > timeSinceLastThreat * 4) return;
		
		var availableThreats = new List<Threat>();
		var activeThreats = new List<Threat>();
		
		var anyActivated = false;
		var activeTrap = false;
		foreach (Threat threat in threats) {
			if (threat == null) {
				continue;
			}
			
			var threatState = threat.state;
			if (threatState == Threat.STATE_DOCILE) {
				if (!threat.isAvailableAsThreat()) {
					continue;
				}
				availableThreats.Add(threat);
			} else if (threatState == Threat.STATE_THREATENING) {
				activeThreats.Add(threat);
				if (threat.GetType() == typeof(ThreatPitTrap)) activeTrap = true;
			} else if (threatState == Threat.STATE_ACTIVATED) {
				anyActivated = true;
			}
		}
		
		// Don't emit threat if there's an active threat and difficulty is 1
		if (anyActivated) return;
		// Difficulty caps how many threats can threaten at once: at 2, a second threat may start
		// while one is already threatening.
		if (activeThreats.Count >= ThreatManager.difficulty) return;
		
		// Don't emit threat if there's no available threats
		if (availableThreats.Count < 1) return;
		
		// The timer resets here, before the pit-trap checks, so a rejected pick still restarts the
		// wait.
		timeSinceLastThreat = 0;
		
		var chosenThreat = availableThreats[Random.Range(0, availableThreats.Count)];
		if (!chosenThreat.isAvailableAsThreat()) return;
		if (chosenThreat.GetType() == typeof(ThreatPitTrap)) {
			if (activeTrap) return;
		}
		
		// Pit traps are never emitted at difficulty 1, nor while another pit trap is threatening.
		if (chosenThreat.GetType() == typeof(ThreatPitTrap) && ThreatManager.difficulty == 1) return;
		
		chosenThreat.newState = Threat.STATE_THREATENING;
	}
}
