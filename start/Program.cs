// The host's part, in place of the Unity editor and player: builds the game's scene in code from the project's
// own classes, wiring each field as the editor would, takes clicks from standard input and prints the screen.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class Program
{
	public BoyFriendGenerator generator;
	public dateABoyfriend date;
	public savedInfo save;
	public boyfriendAudio audio;

	/// <summary>
	/// Builds the scene and prints its first screen, then takes one command per line of standard
	/// input until input ends, printing the screen after each.
	/// </summary>
	public static void Main()
	{
		var game = new Program();
		game.Print();
		for (string line; (line = Console.ReadLine()) != null;) game.Command(line);
	}

	public Program()
	{
		// Clears the engine's global objects, coroutines and Awake/Start records and drops the
		// cached prefs, so a second Program in one process starts from an empty scene and rereads
		// the saved counts from file.
		Engine.Reset();
		var generatorObject = Make("generator");
		generator = generatorObject.AddComponent<BoyFriendGenerator>();
		generator.anim = generatorObject.AddComponent<Animator>();
		// The inactive parent keeps the template pieces off screen and out of Start and Update;
		// copies made by Place have no parent, so they show.
		var prefabs = Make("prefabs", null, false);
		generator.heads = Pieces(prefabs, "head", new[] { "Brad", "Chad", "Todd" }, new[] { "Poet", "Pilot", "Lifeguard" });
		generator.torsos = Pieces(prefabs, "torso", new[] { "Danger", "Lance", "Rock" }, new[] { "Chef", "Banker", "Captain" });
		generator.legs = Pieces(prefabs, "legs", new[] { "McBuff", "Steele", "Hunkley" }, new[] { "Burger Co.", "Space Inc.", "Sea Corp." });
		// Order matters: each piece is placed at the connector of the copy below it, so with a
		// floorPos of f the torso lands at f + (0, 2, 0) and the head at f + (0, 4, 0).
		generator.legs1 = Place(generator.legs[0], generator.floorPos);
		generator.torso1 = Place(generator.torsos[0], Top(generator.legs1));
		generator.head1 = Place(generator.heads[0], Top(generator.torso1));
		generator.generatingColor = new Color(0.5f, 0.5f, 0.5f);
		generator.generatedColor = new Color(1, 1, 1);
		// Buttons send their message to the generator's object; no field keeps play, while back
		// and build are handed to the generator.
		Button("play", null, generatorObject, "StartMenuOff");
		generator.backButton = Button("back", null, generatorObject, "StartMenuOn");
		generator.buildButton = Button("build", null, generatorObject, "StartGenerate");
		generator.businessCard = Make("card");
		generator.bfNameSlot = Label("name", generator.businessCard);
		generator.bfJobTitleSlot = Label("job", generator.businessCard);
		// Starts inactive, so the date button made under it below stays off screen until this
		// object is activated.
		generator.dateOrPass = Make("dateOrPass", null, false);

		var dateObject = Make("dating");
		date = dateObject.AddComponent<dateABoyfriend>();
		date.anim = dateObject.AddComponent<Animator>();
		date.advert = dateObject.AddComponent<advertScript>();
		date.advert.dateScript = date;
		date.boyFriendGen = generator;
		// The date shares the generator's build button and card, not copies of its own.
		date.buildButton = generator.buildButton;
		date.businessCard = generator.businessCard;
		Button("date", generator.dateOrPass, dateObject, "InitiateDate");
		date.phaseObjects = new GameObject[3];
		for (int phase = 1; phase <= 3; phase++) {
			date.phaseObjects[phase - 1] = Make("phase" + phase);
			// Each phase holds answer1 to answer3, sending that phase's message with the answer's
			// number, e.g. answer2 under phase3 sends Phase3 with 2; since names repeat, Click
			// takes the earliest-made phase when more than one is shown.
			for (int answer = 1; answer <= 3; answer++) Button("answer" + answer, date.phaseObjects[phase - 1], dateObject, "Phase" + phase, answer);
		}
		date.compatibilityGroup = Make("hearts");
		date.compatibilityImages = Enumerable.Range(1, 3).Select(n => Make("heart" + n, date.compatibilityGroup).AddComponent<Image>()).ToArray();
		date.heartEmpty = new Sprite { name = "heartEmpty" };
		date.heartFull = new Sprite { name = "heartFull" };
		date.heartBroken = new Sprite { name = "heartBroken" };
		var follower = dateObject.AddComponent<IfActiveImActive>();
		follower.thingToCheck = date.compatibilityGroup;
		follower.thingToActivate = Make("compatibility");
		follower.thingToActivate.AddComponent<Text>().text = "Compatibility:";
		date.datesWonText = Label("datesWon");
		date.datesLostText = Label("datesLost");
		date.datesComboText = Label("streak");
		date.ComboCountText = Label("combo");
		date.dateStatus = Label("status");
		date.dateLostText = Label("dateLost");
		date.statusProgressBar = Make("statusBar").AddComponent<Image>();
		// Element 0 is Dater Level 1 and element 158 is Dater Level 159.
		date.dateStatusList = Enumerable.Range(1, 159).Select(n => "Dater Level " + n).ToArray();
		// Starts inactive; its text is what the printed screen shows once the game activates it.
		date.adReactionSound = Make("adReactionSound", null, false);
		date.adReactionSound.AddComponent<Text>().text = "(groans: an advert!)";

		var saveObject = Make("save");
		date.savedInfo = save = saveObject.AddComponent<savedInfo>();
		save.dateScript = date;
		save.winsText = Label("wins");
		// This saveScript's Awake, run in the first Frame below, loads the stored counts into the
		// same savedInfo the date holds.
		saveObject.AddComponent<saveScript>().savedInfo = save;

		var audioObject = Make("audio");
		generator.bfAudio = audio = audioObject.AddComponent<boyfriendAudio>();
		audio.bfGenerator = generator;
		audio.bfDating = date;
		// Clips are numbered from 1, so voice index 2 is voice3 and music index 1 is music2.
		audio.voClips = Enumerable.Range(1, 6).Select(n => new AudioClip { name = "voice" + n }).ToArray();
		audio.music = Enumerable.Range(1, 2).Select(n => new AudioClip { name = "music" + n }).ToArray();
		audio.voAudioSource = Make("voice").AddComponent<AudioSource>();
		audio.musicAudioSource = Make("music").AddComponent<AudioSource>();
		audio.musicAudioGroup = new AudioMixer { name = "mixer" };
		Button("mute", null, audioObject, "Mute");
		Button("pause", null, audioObject, "Pause");
		Button("unpause", null, audioObject, "Unpause");
		// One frame before the first print gives every script its Awake and, where active, Start
		// and Update, and moves time to 20 ms, printed as 0.02 s.
		Engine.Frame();
	}

	/// <summary>
	/// The GameObject constructor adds each object to Engine.objects, so creation order is the
	/// order of frames, click lookup and printing.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		var made = new GameObject(name, parent);
		made.SetActive(active);
		return made;
	}

	static Text Label(string name, GameObject parent = null) => Make(name, parent).AddComponent<Text>();

	static GameObject Button(string name, GameObject parent, GameObject target, string message, int param = 0)
	{
		var button = Make(name, parent).AddComponent<buttonScript>();
		button.target = target;
		button.message = message;
		button.param = param;
		return button.gameObject;
	}

	// Each piece answers two of the three answers right, and has a connector child above it.
	static GameObject[] Pieces(GameObject prefabs, string kind, string[] names, string[] jobs) => Enumerable.Range(0, 3).Select(k => {
		var piece = Make(kind + " " + names[k], prefabs);
		var part = piece.AddComponent<bodypart>();
		part.sprite = piece.AddComponent<SpriteRenderer>();
		part.partName = names[k];
		part.jobTitle = jobs[k];
		// For k = 0 the answers are {1, 1, 2}, for k = 1 {2, 2, 3} and for k = 2 {3, 3, 1}.
		part.questionAnswer = new[] { k + 1, k + 1, (k + 1) % 3 + 1 };
		part.connector = Make("connector", piece).transform;
		// The piece sits at the origin here, so the connector's offset is (0, 2, 0) and it stays 2
		// above wherever the piece is moved.
		part.connector.position = new Vector3(0, 2, 0);
		return piece;
	}).ToArray();

	/// <summary>
	/// The engine's Instantiate points the copy's fields at the copy's own objects, so the placed
	/// piece's bodypart.connector is its own connector, which Top reads.
	/// </summary>
	static GameObject Place(GameObject prefab, Vector3 position) => UnityEngine.Object.Instantiate(prefab, position, Quaternion.identity);

	static Vector3 Top(GameObject piece) => piece.GetComponent<bodypart>().connector.position;

	// A click needs its button on screen and is followed by 1 s of frames; voice, music and hiccup set what
	// the game's animations would.
	public void Command(string line)
	{
		var words = line.Trim().Split(' ');
		// Only the second word is parsed, with invariant culture so "1.1" reads the same in every
		// locale; hiccup takes on or off there, one-word commands get 0, and other commands need a
		// number there or float.Parse throws.
		float number = words.Length > 1 && words[0] != "hiccup" ? float.Parse(words[1], CultureInfo.InvariantCulture) : 0;
		// Run rounds to whole milliseconds and steps 20 ms frames until time reaches the end: wait
		// 1.1 runs 55 frames, wait 0.01 one frame.
		if (words[0] == "wait") Engine.Run(number);
		else if (words[0] == "voice") audio.currentVoClip = number;
		else if (words[0] == "music") audio.nextMusicClip = number;
		else if (words[0] == "hiccup") audio.hiccup = words[1] == "on";
		else Click(line.Trim());
		Print();
	}

	void Click(string name)
	{
		// Takes the first-made object with this name that is active with all its parents and
		// carries a buttonScript.
		var button = Engine.objects.Where(o => o.name == name && o.activeInHierarchy).Select(o => o.GetComponent<buttonScript>()).FirstOrDefault(script => script != null);
		if (button == null) {
			Console.WriteLine(name + " is not on screen");
			return;
		}
		// An exception from the button is printed and the run goes on.
		Engine.Safe(button.Button);
		if (name == "date") generator.dateOrPass.SetActive(false);
		Engine.Run(1);
	}

	void Print()
	{
		// Time is kept in milliseconds: 4020 prints as 4.02 s.
		Console.WriteLine($"-- {Engine.time / 1000.0:0.00} s --");
		foreach (var shown in Engine.objects.Where(o => o.activeInHierarchy))
			foreach (var component in shown.components) {
				// A Text with null text, an AudioSource playing nothing and any other component
				// give null and print nothing; an Image without a sprite shows its fill, 1 by
				// default.
				string seen = component switch {
					buttonScript => "[button]",
					Text text => text.text,
					Image image => image.sprite != null ? image.sprite.name : "fill " + image.fillAmount,
					SpriteRenderer sprite => sprite.color.ToString(),
					AudioSource source => source.playing?.name,
					_ => null
				};
				if (seen != null) Console.WriteLine(shown.name + ": " + seen);
			}
		// Before the audio script sets any value the line reads just "mixer: ".
		Console.WriteLine("mixer: " + string.Join(", ", audio.musicAudioGroup.values.Select(v => v.Key + " " + v.Value)));
	}
}
