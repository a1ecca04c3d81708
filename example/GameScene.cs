/*
 * Builds the game's objects in code, wires their references and returns the handles Program reads:
 * the main game, the player, two HUD labels and the debug menu grid. Two cameras split the layers,
 * and the player holds a shadow, penguin content with hidden parts and an inactive rocket. Child
 * copies the parent's layer when it creates a child, so each parent's layer is set before its
 * children are made.
 */
using UnityEngine;

/// <summary>
/// The game's scene as a scene file would hold it, built in code because the engine is not here:
/// the objects, their components and the references between them.
/// </summary>
public class GameScene
{
	public const int UI_LAYER = 5;
	public const int PLAYER_LAYER = 8;
	public const int NO_COLLISION_LAYER = 9;

	public MainGame mainGame;
	public MonsterController player;
	public UILabel countdownLabel;
	public UILabel timeLabel;
	public UIGrid debugMenuGrid;

	public static GameScene Build()
	{
		GameScene scene = new GameScene();
		new GameObject("DateTimeManager").AddComponent<DateTimeManager>();
		new GameObject("MainController").AddComponent<MainController>();

		GameObject mainCamera = new GameObject("Main Camera");
		mainCamera.tag = "MainCamera";
		// ~(1 << 5) sets every bit but bit 5 (value 32), so this camera draws all layers except
		// the UI; the UI camera below draws only that bit.
		mainCamera.AddComponent<Camera>().cullingMask = ~(1 << UI_LAYER);
		MonsterChaseCamera chaseCamera = mainCamera.AddComponent<MonsterChaseCamera>();
		// The chase and rocket cameras start disabled; StartCinematicCam, left at its 2 second
		// default, hands over to the chase camera through MainGame when that time is up.
		chaseCamera.enabled = false;
		mainCamera.AddComponent<RocketCamera>().enabled = false;
		mainCamera.AddComponent<StartCinematicCam>().nextCam = chaseCamera;

		GameObject uiRoot = new GameObject("UI Root");
		// Set before any child is made, so the HUD, panels and labels created through Child all
		// land on the UI layer.
		uiRoot.layer = UI_LAYER;
		uiRoot.AddComponent<Camera>().cullingMask = 1 << UI_LAYER;
		GameObject hud = Child(uiRoot, "HUD", new Vector3(0f, 0f, 0f));
		GameObject countdownPanel = Child(hud, "PowerupCountDownPanel", new Vector3(6f, 4f, 0f));
		scene.countdownLabel = countdownPanel.AddComponent<UILabel>();
		countdownPanel.AddComponent<PowerupCountDownPanel>().label = scene.countdownLabel;
		GameObject timeLabel = Child(hud, "CurrentTimeLabel", new Vector3(-6f, 4f, 0f));
		scene.timeLabel = timeLabel.AddComponent<UILabel>();
		timeLabel.AddComponent<CurrentTimeLabel>();

		GameObject playerObject = new GameObject("Player");
		// Set before the Child calls so the shadow, penguin content, its parts and the rocket
		// start on the player layer.
		playerObject.layer = PLAYER_LAYER;
		playerObject.AddComponent<CharacterController>();
		BlobShadow shadow = Child(playerObject, "Shadow", Vector3.zero).AddComponent<BlobShadow>();
		GameObject penguinContent = Child(playerObject, "PenguinContent", Vector3.zero);
		Material penguinMaterial = new Material();
		penguinMaterial.color = Color.white;
		penguinContent.AddComponent<Renderer>().sharedMaterial = penguinMaterial;
		penguinContent.AddComponent<Animation>();
		// Named by the PenguinParts constants so ShowPart and HidePart find them; both start
		// hidden.
		Child(penguinContent, PenguinParts.VACUUM, Vector3.zero).SetActive(false);
		Child(penguinContent, PenguinParts.LADYBUG, Vector3.zero).SetActive(false);
		GameObject rocket = Child(playerObject, "rocket", Vector3.zero);
		Animation planeAnimation = rocket.AddComponent<Animation>();
		rocket.SetActive(false);
		// MonsterController.Awake fetches the CharacterController with GetComponent, so that
		// component is added first.
		scene.player = playerObject.AddComponent<MonsterController>();
		scene.player.blobShadow = shadow;
		scene.player.penguinContent = penguinContent;
		scene.player.rocket = rocket;
		scene.player.planeAnimation = planeAnimation;
		playerObject.AddComponent<FishMagnetPowerup>().loopAudioClip = new AudioClip();
		playerObject.AddComponent<GiantPowerup>().loopAudioClip = new AudioClip();

		scene.mainGame = new GameObject("MainGame").AddComponent<MainGame>();
		scene.mainGame.playerController = scene.player;
		scene.mainGame.hudPanel = hud;
		scene.mainGame.powerupCountDownPanel = countdownPanel.GetComponent<PowerupCountDownPanel>();
		scene.mainGame.playerLayer = PLAYER_LAYER;
		scene.mainGame.noCollisionLayer = NO_COLLISION_LAYER;

		new GameObject("Console").AddComponent<Console>();

		scene.debugMenuGrid = Child(uiRoot, "DebugGrid", Vector3.zero).AddComponent<UIGrid>();
		GameObject debugMenuObject = new GameObject("DebugMenu");
		// Kept inactive while the grid and entry templates are assigned; in Unity a component
		// added to an inactive object runs Awake and OnEnable only on activation, so DebugMenu
		// sees them set.
		debugMenuObject.SetActive(false);
		DebugMenu debugMenu = debugMenuObject.AddComponent<DebugMenu>();
		debugMenu.grid = scene.debugMenuGrid;
		debugMenu.debugEntryPrefab = DebugEntryPrefab<DebugActionEntry>("DebugEntry");
		debugMenu.debugValueEntryPrefab = DebugEntryPrefab<DebugValueEntry>("DebugValueEntry");
		debugMenu.debugTextEntryPrefab = DebugEntryPrefab<DebugTextEntry>("DebugTextEntry");
		debugMenuObject.SetActive(true);

		return scene;
	}

	private static GameObject Child(GameObject parent, string name, Vector3 localPosition)
	{
		GameObject child = new GameObject(name);
		// The layer is copied once; changing the parent's layer later does not reach children
		// already made.
		child.layer = parent.layer;
		child.transform.SetParent(parent.transform, false);
		child.transform.localPosition = localPosition;
		return child;
	}

	/// <summary>
	/// An entry with a name label; value and text entries also have an input that submits to the entry.
	/// </summary>
	private static GameObject DebugEntryPrefab<T>(string name) where T : DebugEntry
	{
		GameObject prefab = new GameObject(name);
		T entry = prefab.AddComponent<T>();
		entry.nameLabel = Child(prefab, "Name", Vector3.zero).AddComponent<UILabel>();
		if (!(entry is DebugActionEntry))
		{
			UIInput input = Child(prefab, "Input", new Vector3(200f, 0f, 0f)).AddComponent<UIInput>();
			input.eventReceiver = prefab;
			DebugValueEntry valueEntry = entry as DebugValueEntry;
			if (valueEntry != null)
			{
				valueEntry.valueInput = input;
			}
			else
			{
				(entry as DebugTextEntry).textInput = input;
			}
		}
		return prefab;
	}
}
