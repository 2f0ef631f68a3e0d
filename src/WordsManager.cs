/*
 * Tracks collectible letters. Init marks as collected the ones PlayData has flagged, and each game
 * start has SpawnWord queue the next missing letter as a distance condition a random 1000 to 2000
 * units ahead by default. SpawnWord is also that condition's callback, so each completion queues
 * another. Collecting every letter clears progress, starts WorldManager's bonus and resets the
 * saved flags.
 */
using UnityEngine;
using System.Collections.Generic;

public class WordsManager : MonoBehaviourSingleton<WordsManager> {

	[HideInInspector]
	public float WordsDistance;

	public Vector2 WordsDistenceRange = new Vector2(1000,2000);
	public List<string> WordsNameList = new List<string>();
	[HideInInspector]
	public List<string> CollectNameList = new List<string>();

	private int _lastSpawnIndex = -1;

	// Use this for initialization
	void Start () {
		Init();
	}

	public void Init()
	{
		CollectNameList.Clear();

		// SpecialCollect flags match WordsNameList by position, so a set flag at index i marks
		// WordsNameList[i] as collected.
		for (int i = 0; i < PlayData.SpecialCollect.Length; i++) {
			if(PlayData.SpecialCollect[i])
			{
				CollectNameList.Add(WordsNameList[i]);
			}
		}

		MonoBehaviourSingleton<GameController>.Instance.OnGameStartEvent += SpawnWord;
	}


	public void SpawnWord()
	{
		string wordName = string.Empty;
		// Picks the first missing letter other than the one spawned last; with A to D, B and D
		// missing and B spawned last, D is chosen.
		for (int i = 0; i < WordsNameList.Count; i++) {
			if(!CollectNameList.Contains(WordsNameList[i])&&_lastSpawnIndex!=i)
			{
				_lastSpawnIndex = i;
				wordName = WordsNameList[i];
				break;
			}
		}
		// The letter spawned last time comes again when it is the only one still missing.
		if(wordName==string.Empty&&_lastSpawnIndex>=0&&!CollectNameList.Contains(WordsNameList[_lastSpawnIndex]))
			wordName = WordsNameList[_lastSpawnIndex];

		if(wordName!=string.Empty)
		{
			WordsDistance = UnityEngine.Random.Range(WordsDistenceRange.x,WordsDistenceRange.y);
			MonoBehaviourSingleton<ConditionManager>.Instance.AddCondition(new Condition(wordName,false,ConditionType.DistanceCondition,WordsDistance,SpawnWord));
		}


	}

	public void CollectWord(string wordName)
	{
		int index = -1;

		for (int i = 0; i < WordsNameList.Count; i++) {
			if(wordName.Contains(WordsNameList[i]))
			{
				index = i;
				break;
			}
		}

		if(!CollectNameList.Contains(WordsNameList[index]))
		{
			CollectNameList.Add(WordsNameList[index]);
			// Only the first character of the collected name is saved to PlayData.
			string head = wordName.Substring(0,1);
			PlayData.UpdateSpecialCollect(head,true);
			MonoBehaviourSingleton<UIMission>.Instance.ShowCollectWords();
		}

		if(CollectNameList.Count==WordsNameList.Count)
		{
			CollectAllWords();
			PlayData.ResetSpecialCollect();
		}
	}

	void CollectAllWords()
	{
		CollectNameList.Clear();
		_lastSpawnIndex = -1;
		MonoBehaviourSingleton<WorldManager>.Instance.StartBonus();
	}



}
