/*
 * Keeps lifetime totals and records under fixed PlayerPrefs keys, read again on each call, so
 * nothing is cached between calls. SetHighScore checks score and game length separately, so one
 * game can set one record and leave the other.
 */
using System;
using UnityEngine;

/// <summary>
/// The player's records, kept in PlayerPrefs so that they outlive a run.
/// </summary>
public static class Statistics {

	public static int GetHighScore(){
		return PlayerPrefs.GetInt("HighScore", 0);
	}

	//veci rezultat postaje rekord s danasnjim datumom, duza igra postaje najduza
	public static void SetHighScore(int score, int seconds){
		// Only a strictly higher score counts, so a tie keeps the old record and its date.
		if (score > GetHighScore()) {
			PlayerPrefs.SetInt("HighScore", score);
			// Day and month are not padded, as in 5.3.2024.
			PlayerPrefs.SetString("HighScoreDate", DateTime.Now.ToString("d.M.yyyy"));
		}
		if (seconds > PlayerPrefs.GetInt("LongestTimePlayed", 0)) {
			PlayerPrefs.SetInt("LongestTimePlayed", seconds);
		}
	}

	public static string GetFormatedHighScoreDate(){
		return PlayerPrefs.GetString("HighScoreDate", "-");
	}

	public static string GetFormatedLongestTimePlayed(){
		return FormatVreme(PlayerPrefs.GetInt("LongestTimePlayed", 0));
	}

	public static void AddPlayTime(int seconds){
		PlayerPrefs.SetInt("TimePlayed", PlayerPrefs.GetInt("TimePlayed", 0) + seconds);
	}

	public static string GetFormatedTimePlayed(){
		return FormatVreme(PlayerPrefs.GetInt("TimePlayed", 0));
	}

	public static void AddFruitsCollected(int n){
		PlayerPrefs.SetInt("FruitsCollected", GetFruitsCollected() + n);
	}

	public static int GetFruitsCollected(){
		return PlayerPrefs.GetInt("FruitsCollected", 0);
	}

	public static void AddGamesPlayed(){
		PlayerPrefs.SetInt("GamesPlayed", GetGamesPlayed() + 1);
	}

	public static int GetGamesPlayed(){
		return PlayerPrefs.GetInt("GamesPlayed", 0);
	}

	//sati:minute:sekunde, npr 1:02:05
	static string FormatVreme(int sekunde){
		// Hours are not padded; 3725 seconds give 3725 / 3600 = 1, 3725 / 60 % 60 = 2 and 3725 %
		// 60 = 5, so 1:02:05.
		return string.Format("{0}:{1:00}:{2:00}", sekunde / 3600, sekunde / 60 % 60, sekunde % 60);
	}
}
