/*
 * Plays a named clip once as background music, stops it if the target leaves the area, and starts
 * a side coroutine that brings back the default music when the clip ends. ProcessInteraction
 * returns right after starting that coroutine, so onInteractionFinished fires before the clip
 * finishes.
 */
using UnityEngine;
using System.Collections;

public class GameSceneContentInteractionPlayAudio : GameSceneContentInteraction {
	// public vars
	public string audioClipResourceName;
	
	// MonoBehaviour's funcs
	protected override IEnumerator ProcessInteraction()
	{
		if (string.IsNullOrEmpty(audioClipResourceName))
			yield break;
		
		GameMainController.SharedController.PlayBgMusic(audioClipResourceName, false);
		
		StartCoroutine(ResumeBgMusic());
	}
	
	public override void OnTriggerAreaExit()
	{
		if (GameMainController.SharedController.BgMusicIsPlaying(audioClipResourceName))
			GameMainController.SharedController.StopBgMusic();
		
		base.OnTriggerAreaExit();
	}
	
	private IEnumerator ResumeBgMusic()
	{
		while (GameMainController.SharedController.BgMusicIsPlaying(audioClipResourceName))
		{
			yield return new WaitForEndOfFrame();
		}
		
		// The default music comes back only while the current music name is still this clip, so
		// music that other code switched to in the meantime is left alone.
		if (GameMainController.SharedController.BgMusicName == audioClipResourceName)
			GameMainController.SharedController.PlayBgMusic(GameData.SharedData.BgMusicResourceName(GameBgMusicType.Default), true);
	}
}
