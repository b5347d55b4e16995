/*
 * Plays the game's sound effects, each from an AudioSource in a public field. Every play method
 * does nothing unless the saved SOUND setting is on. Otherwise it sets the source's volume from
 * SoundVolume, either at full level or divided by 3 or 4 for the friend, achievement, high-score,
 * cleared and success sounds, and then plays it. PauseGame, ContinueGame and StopGame form a set
 * around pausedSounds: PauseGame records and pauses whatever is playing, and the other two act
 * only on that record, so they must come after a PauseGame call. The three bom sources form a
 * small pool addressed by index.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Sound_Script : MonoBehaviour {
	public AudioSource alert;
	/// <summary>
	/// Three sources let up to three bom sounds overlap. playBom hands out a slot index and stopBom
	/// takes that index back.
	/// </summary>
	public AudioSource[] bom = new AudioSource[3];
	public AudioSource diam;
	public AudioSource dorong;
	public AudioSource boxMoving;
	public AudioSource duri;
	public AudioSource es_uap;
	public AudioSource jalan;
	public AudioSource jebakan_babi;
	public AudioSource per;
	public AudioSource teleport1;
	public AudioSource teleport2;
	public AudioSource teriak;
	public AudioSource tombol_laser;
	public AudioSource tuas_pintu;
	public AudioSource save_friend;
	public AudioSource save_friend2;
	public AudioSource save_friend3;
	public AudioSource jatuh;
	public AudioSource score_count;
	public AudioSource newAch, newHighScore, cleared, success;
	/// <summary>
	/// Holds the sources PauseGame found playing. It is refilled on each PauseGame and is not
	/// emptied by ContinueGame or StopGame.
	/// </summary>
	private List<AudioSource> pausedSounds = new List<AudioSource> ();
	// Use this for initialization
	void Start () {

	}
	
	public void PauseGame ()
	{
		// Drops the record from the previous pause, so only sources playing now are resumed or
		// stopped later.
		if (pausedSounds.Count > 0) {
			pausedSounds.Clear ();
		}

		// Each source is checked and paused on its own. A source added to this class needs its own
		// block here, or it keeps playing during a pause.
		if (alert.isPlaying) {
			alert.Pause ();
			pausedSounds.Add (alert);
		}
		if (bom [0].isPlaying) {
			bom [0].Pause ();
			pausedSounds.Add (bom [0]);
		}
		if (bom [1].isPlaying) {
			bom [1].Pause ();
			pausedSounds.Add (bom [1]);
		}
		if (bom [2].isPlaying) {
			bom [2].Pause ();
			pausedSounds.Add (bom [2]);
		}
		if (diam.isPlaying) {
			diam.Pause ();
			pausedSounds.Add (diam);
		}
		if (dorong.isPlaying) {
			dorong.Pause ();
			pausedSounds.Add (dorong);
		}
		if (boxMoving.isPlaying) {
			boxMoving.Pause ();
			pausedSounds.Add (boxMoving);
		}
		if (duri.isPlaying) {
			duri.Pause ();
			pausedSounds.Add (duri);
		}
		if (es_uap.isPlaying) {
			es_uap.Pause ();
			pausedSounds.Add (es_uap);
		}
		if (jalan.isPlaying) {
			jalan.Pause ();
			pausedSounds.Add (jalan);
		}
		if (jebakan_babi.isPlaying) {
			jebakan_babi.Pause ();
			pausedSounds.Add (jebakan_babi);
		}
		if (per.isPlaying) {
			per.Pause ();
			pausedSounds.Add (per);
		}
		if (teleport1.isPlaying) {
			teleport1.Pause ();
			pausedSounds.Add (teleport1);
		}
		if (teleport2.isPlaying) {
			teleport2.Pause ();
			pausedSounds.Add (teleport2);
		}
		if (teriak.isPlaying) {
			teriak.Pause ();
			pausedSounds.Add (teriak);
		}
		if (tombol_laser.isPlaying) {
			tombol_laser.Pause ();
			pausedSounds.Add (tombol_laser);
		}
		if (tuas_pintu.isPlaying) {
			tuas_pintu.Pause ();
			pausedSounds.Add (tuas_pintu);
		}
		if (save_friend.isPlaying) {
			save_friend.Pause ();
			pausedSounds.Add (save_friend);
		}
		if (save_friend2.isPlaying) {
			save_friend2.Pause ();
			pausedSounds.Add (save_friend2);
		}
		if (save_friend3.isPlaying) {
			save_friend3.Pause ();
			pausedSounds.Add (save_friend3);
		}
		if (jatuh.isPlaying) {
			jatuh.Pause ();
			pausedSounds.Add (jatuh);
		}
		if (score_count.isPlaying) {
			score_count.Pause ();
			pausedSounds.Add (score_count);
		}
		if (newAch.isPlaying) {
			newAch.Pause ();
			pausedSounds.Add (newAch);
		}
		if (newHighScore.isPlaying) {
			newHighScore.Pause ();
			pausedSounds.Add (newHighScore);
		}
		if (cleared.isPlaying) {
			cleared.Pause ();
			pausedSounds.Add (cleared);
		}
		if (success.isPlaying) {
			success.Pause ();
			pausedSounds.Add (success);
		}
	}

	public void ContinueGame()
	{
		// Calls Play on every source recorded by the last PauseGame. With no earlier pause the
		// list is empty and nothing happens.
		for (int a =0; a < pausedSounds.Count; a++) {
			pausedSounds [a].Play ();
		}
	}

	public void StopGame(){
		// Stops only the recorded sources and skips destroyed ones. Sources that were not playing
		// at pause time are left alone.
		for (int a=0; a<pausedSounds.Count; a++) {
			if (pausedSounds[a] != null) {
				pausedSounds[a].Stop();
			}
		}
	}

	public void playAlert(){
		if(SaveValue.Instance.SOUND){	
		// The volume is set right before each play, so a changed SoundVolume takes effect on the
		// next play.
		alert.volume = SaveValue.Instance.SoundVolume;
	 	alert.Play ();
		}
	}

	/// <summary>
	/// Picks the first idle slot in the order 0, 1, 2, plays it at full sound volume and returns
	/// its index. If sound is off or all three slots are busy, nothing plays, yet 0 is still
	/// returned, the same value as a real use of slot 0.
	/// </summary>
	public int playBom(){
		if (SaveValue.Instance.SOUND) {
			if (!bom [0].isPlaying) {
				bom [0].volume = SaveValue.Instance.SoundVolume;
				bom [0].Play ();
				return 0;
			} else if (!bom [1].isPlaying) {
				bom [1].volume = SaveValue.Instance.SoundVolume;
				bom [1].Play ();
				return 1;
			} else if (!bom [2].isPlaying) {
				bom [2].volume = SaveValue.Instance.SoundVolume;
				bom [2].Play ();
				return 2;
			}
		}
		return 0;
	}

	public void stopBom(int idx){
		// idx must be 0 to 2; any other value throws on the array access before the null check
		// runs.
		if (bom [idx] != null) {
			bom [idx].Stop ();
		}
	}
	public void playDiam () {
		if (SaveValue.Instance.SOUND) {	
			diam.volume = SaveValue.Instance.SoundVolume;
			diam.Play ();
		}
	}

	public void stopDiam(){
		// The stop methods check their source for null, while the play methods use their source
		// directly.
		if (diam != null) {
			diam.Stop ();
		}
	}

	public void playDorong () {
		if(SaveValue.Instance.SOUND){	
			dorong.volume = SaveValue.Instance.SoundVolume;
			dorong.Play ();
		}
	}

	public void stopDorong(){
		if (dorong != null) {
			dorong.Stop ();
		}
	}

	public void playBoxMoving () {
		if(SaveValue.Instance.SOUND){	
			boxMoving.volume = SaveValue.Instance.SoundVolume;
			boxMoving.Play ();
		}
	}

	public void stopBoxMoving(){
		if (boxMoving != null) {
			boxMoving.Stop ();
		}
	}


	public void playDuri () {
		if(SaveValue.Instance.SOUND){
			duri.volume = SaveValue.Instance.SoundVolume;
			duri.Play ();
		}
	}

	public void playEs_Uap () {
		if(SaveValue.Instance.SOUND){	
			es_uap.volume = SaveValue.Instance.SoundVolume;
			es_uap.Play ();

		}
	}

	public void playJalan () {
		if(SaveValue.Instance.SOUND){
			jalan.volume = SaveValue.Instance.SoundVolume;
			jalan.Play ();
		}
	}

	public void stopJalan(){
		if (jalan != null) {
			jalan.Stop ();
		}
	}

	public void playJebakan () {
		if(SaveValue.Instance.SOUND){
			jebakan_babi.volume = SaveValue.Instance.SoundVolume;
			jebakan_babi.Play ();
		}
	}
	
	public void playPer () {
		if(SaveValue.Instance.SOUND){
			per.volume = SaveValue.Instance.SoundVolume;
			per.Play ();
		}
	}

	public void playTeleport1 () {
		if(SaveValue.Instance.SOUND){
			teleport1.volume = SaveValue.Instance.SoundVolume;
			teleport1.Play ();
		}
	}

	public void playTeleport2 () {
		if(SaveValue.Instance.SOUND){
			teleport2.volume = SaveValue.Instance.SoundVolume;
			teleport2.Play ();
		}
	}

	public void playTeriak () {
		if(SaveValue.Instance.SOUND){
			teriak.volume = SaveValue.Instance.SoundVolume;
			teriak.Play ();
		}
	}

	public void PlayTombolLaser () {
		if(SaveValue.Instance.SOUND){
			tombol_laser.volume = SaveValue.Instance.SoundVolume;
			tombol_laser.Play ();
		}
	}

	public void playTuasPintu () {
		if(SaveValue.Instance.SOUND){
			tuas_pintu.volume = SaveValue.Instance.SoundVolume;
			tuas_pintu.Play ();
		}
	}

	public void playSaveFriend () {
		if(SaveValue.Instance.SOUND){
			// Jika udah next, maka suara save friend dikurangi menjadi sepertiga
			if(GameObject.Find("Controller").GetComponent<Main_Script>().next){
				save_friend.volume = SaveValue.Instance.SoundVolume/3;
			} else {
				save_friend.volume = SaveValue.Instance.SoundVolume;
			}
			save_friend.Play ();
		}
	}

	public void playSaveFriend2 () {
		if(SaveValue.Instance.SOUND){
			// The second and third friend sounds always play at a third of the sound volume and
			// skip the next check.
			save_friend2.volume = SaveValue.Instance.SoundVolume/3;
			save_friend2.Play ();
		}
	}

	public void playSaveFriend3 () {
		if(SaveValue.Instance.SOUND){
			save_friend3.volume = SaveValue.Instance.SoundVolume/3;
			save_friend3.Play ();
		}
	}

	public void playJatuh () {
		if(SaveValue.Instance.SOUND){
			jatuh.volume = SaveValue.Instance.SoundVolume;
			jatuh.Play ();
		}
	}

	public void playScoreCount(){
		if(SaveValue.Instance.SOUND){
			score_count.volume = SaveValue.Instance.SoundVolume;
			score_count.Play ();
		}
	}

	public void stopScoreCount(){
		if (score_count != null) {
			score_count.Stop ();
		}
	}

	public void playNewAch(){
		if (SaveValue.Instance.SOUND) {
			// The achievement, high-score and cleared sounds use a quarter of the sound volume,
			// e.g. 0.8 gives 0.2.
			newAch.volume = SaveValue.Instance.SoundVolume/4;
			newAch.Play (); 
		}
	}

	public void playNewHighScore(){
		if (SaveValue.Instance.SOUND) {
			newHighScore.volume = SaveValue.Instance.SoundVolume/4;
			newHighScore.Play ();
		}
	}

	public void playCleared(){
		if (SaveValue.Instance.SOUND) {
			cleared.volume = SaveValue.Instance.SoundVolume/4;
			cleared.Play ();
		}
	}

	public void playSuccess(){
		if (SaveValue.Instance.SOUND) {
			// Success uses a third rather than a quarter, e.g. 0.9 gives 0.3.
			success.volume = SaveValue.Instance.SoundVolume/3;
			success.Play ();
		}
	}

}
