/*
 * Runs the tent view of the meadow phase as a Unity component whose methods are called from
 * outside. OnInit caches the speaker objects and their Animation components, so it must run before
 * OnActivate or OnUpdate. OnActivate picks the music, shows the one tent model that matches the
 * tent type and design, can reset the camera, and chooses between the first tutorial and the main
 * state. Each frame, OnUpdate pans and zooms the camera, handles clicks that select staff and give
 * them targets, and closes tutorials on Escape, then syncs speakers, lights and arrows to the game
 * state. OnDrawGUI draws the zoom slider, navigation pad, view buttons and tutorial boxes, sharing
 * state, navigationEnabled and camHeight with OnUpdate.
 */
using UnityEngine;

public class WiesenphaseZeltAnsicht : MonoBehaviour {

	/// <summary>
	/// Both navigation paths clamp their per-axis speed to this range, in units per second. With an
	/// axis value in -1..1, the keyboard speed of 20 never goes past it.
	/// </summary>
	private const float CAM_SPEED_MIN = -20.0f;
	private const float CAM_SPEED_MAX = 20.0f;
	private const float CAM_KEYBOARD_MOVE_SPEED = 20.0f;

	/// <summary>
	/// Escape in Main and the two view buttons set AnsichtPlatzSelected or AnsichtBueroSelected. In
	/// those states OnUpdate and OnDrawGUI take no branch of their own, so only navigation and the
	/// per-frame syncs keep running.
	/// </summary>
	public State state;

	public Game game;
	public Wiesenphase wiesenphase;

	public Camera mainCamera;
	public CharacterSystem characterSystem;

	/// <summary>
	/// Set per tent type by ResetCamera. UpdateNavigation and UpdateCameraPos use them to clamp the
	/// horizontal camera position.
	/// </summary>
	public float camPositionMinX;
	public float camPositionMaxX;
	public float camPositionMinZ;
	public float camPositionMaxZ;

	/// <summary>
	/// Angles in degrees. X is the pitch, derived from camHeight each time navigation runs.
	/// ResetCamera fixes Y, the yaw, at 225.
	/// </summary>
	public float camRotationAngleX;
	public float camRotationAngleY;

	public GameObject zeltImbissStandard;
	public GameObject zeltImbissBuergerlich;
	public GameObject zeltImbissSchickimicki;
	public GameObject zeltKleinStandard;
	public GameObject zeltKleinBuergerlich;
	public GameObject zeltKleinSchickimicki;
	public GameObject zeltMittelStandard;
	public GameObject zeltMittelBuergerlich;
	public GameObject zeltMittelSchickimicki;
	public GameObject zeltGrossStandard;
	public GameObject zeltGrossBuergerlich;
	public GameObject zeltGrossSchickimicki;
	public GameObject zeltRiesigStandard;
	public GameObject zeltRiesigBuergerlich;
	public GameObject zeltRiesigSchickimicki;
	
	public Texture textureNavigationNormal;
	public Texture textureNavigationPushed;
	public Texture textureNavigationOverlayNormal;
	public Texture textureNavigationOverlayPushed;

	/// <summary>
	/// When true, panning uses fixed diagonal world axes. When false, it uses the camera's own
	/// right and forward axes as they were when ResetCamera ran.
	/// </summary>
	public bool moveInWorldSpace = true;

	/// <summary>
	/// camHeight in 0..1 maps linearly onto this range. For example, 0.5 gives 4.5 + 0.5 * 9.5 =
	/// 9.25.
	/// </summary>
	public float camPositionMinY = 4.5f;
	public float camPositionMaxY = 14.0f;
	
	/// <summary>
	/// Pitch range interpolated by camHeight. For example, camHeight 0.5 gives Lerp(15, 60, 0.5) =
	/// 37.5 degrees.
	/// </summary>
	public float camAngleHeightMin = 15.0f;
	public float camAngleHeightMax = 60.0f;
	
	/// <summary>
	/// Both rects are in GUI coordinates after SetupGUIMatrix, and they share a top-left corner, so
	/// the slider lies over the pad's left edge. The pad's center is at (1712, 1012).
	/// </summary>
	public Rect rectNavigation = new Rect(1584.0f, 884.0f, 256.0f, 256.0f);
	public Rect rectSliderZoom = new Rect(1584.0f, 884.0f, 40.0f, 256.0f);

	public Light scheinwerferImbiss;
	public Light scheinwerferZelte;

	public Farblicht farblicht01;
	public Farblicht farblicht02;
	public Farblicht farblicht03;

	public GameObject pfeilZapfanlage;
	public GameObject pfeilHaehnchengrill;

	/// <summary>
	/// Set from the last clicked CharacterScript. OnUpdate indexes personal_type with character_id
	/// - 2000, so that result must be a valid index whenever a character is selected.
	/// </summary>
	public int character_id = 0;
	/// <summary>
	/// True from a successful selection click until a target click starts an action or the
	/// selection is reset.
	/// </summary>
	public bool characterSelected = false;
	
	CharacterSystem character_system_script;
	CharacterScript character_script;
	CharacterSystemObjectDefine character_system_object_define;
	
	GameObject lautsprecher_imbiss_01;
	GameObject lautsprecher_imbiss_02;
	GameObject lautsprecher_zelte_01;
	GameObject lautsprecher_zelte_02;
	Animation lautsprecher_imbiss_01_anim;
	Animation lautsprecher_imbiss_02_anim;
	Animation lautsprecher_zelte_01_anim;
	Animation lautsprecher_zelte_02_anim;

	/// <summary>
	/// Horizontal axes for panning. y is zeroed so panning never changes the height. In camera mode
	/// they are not renormalized after zeroing y, so their length can fall below 1 and panning
	/// slows with them.
	/// </summary>
	Vector3 camRight = new Vector3(0.0f, 0.0f, 0.0f);
	Vector3 camForward = new Vector3(0.0f, 0.0f, 0.0f);

	/// <summary>
	/// Normalized zoom in 0..1. The scroll wheel, the GUI slider and UpdateCameraPos all share it.
	/// </summary>
	float camHeight = 0.0f;
	Vector3 camPosition = new Vector3(0.0f, 0.0f, 0.0f);

	/// <summary>
	/// Translation lasts while the left button stays held after a drag began inside the pad's inner
	/// circle.
	/// </summary>
	enum NavigationState
	{
		Default,
		Translation,
	}

	NavigationState navigationState = NavigationState.Default;
	
	/// <summary>
	/// False while a tutorial message is pending. It gates UpdateNavigation in OnUpdate.
	/// </summary>
	bool navigationEnabled = false;
	
	public enum State
	{
		Main, 
		Tutorial,
		TutorialPersonalKueche,
		TutorialPersonalBedienung,
		TutorialPersonalTechniker,
		TutorialPersonalReinigung,
		TutorialPersonalSecurity,
		AnsichtPlatzSelected, 
		AnsichtBueroSelected,
	}
	
	/// <summary>
	/// Sets the pan bounds for the current tent type, puts the camera at mid height with x and z at
	/// 0 and yaw 225, and applies it. For Imbiss, maxZ is -2.5, so the applied camera z is clamped
	/// to -2.5 while camPosition.z stays 0 until the first pan clamps it.
	/// </summary>
	public void ResetCamera()
	{
		// The switch has no default, so a tent type not listed here keeps the previous bounds.
		// Riesig shares the Gross bounds.
		switch(game.vars.zeltTyp)
		{
		case Game.ZeltTyp.Imbiss:
			camPositionMinX = -12.9f;
			camPositionMaxX = 5.6f;
			camPositionMinZ = -23.0f;
			camPositionMaxZ = -2.5f;
			break;
		case Game.ZeltTyp.Klein:
			camPositionMinX = -12.9f;
			camPositionMaxX = 9.2f;
			camPositionMinZ = -23.0f;
			camPositionMaxZ = 3.0f;
			break;
		case Game.ZeltTyp.Mittel:
			camPositionMinX = -12.9f;
			camPositionMaxX = 12.5f;
			camPositionMinZ = -23.0f;
			camPositionMaxZ = 12.0f;
			break;
		case Game.ZeltTyp.Gross:
		case Game.ZeltTyp.Riesig:
			camPositionMinX = -12.9f;
			camPositionMaxX = 17.0f;
			camPositionMinZ = -23.0f;
			camPositionMaxZ = 12.5f;
			break;
		}
		
		// Mid height yields y = 9.25 below and a pitch of 37.5 degrees.
		camHeight = 0.5f;
		
		camPosition.x = 0.0f;
		camPosition.y = camPositionMinY + camHeight * (camPositionMaxY - camPositionMinY);
		camPosition.z = 0.0f;
		
		camRotationAngleY = 225.0f;
		camRotationAngleX = Mathf.Lerp(camAngleHeightMin, camAngleHeightMax, camHeight);
		
		if(moveInWorldSpace)
		{
			// 0.7071 is roughly 1/sqrt(2). These match the flattened right and forward of a camera
			// yawed 225 degrees, where forward = (sin 225, 0, cos 225), so world-space panning
			// agrees with the reset view.
			camRight.x = -0.7071f;
			camRight.y = 0.0f;
			camRight.z = 0.7071f;
			
			camForward.x = -0.7071f;
			camForward.y = 0.0f;
			camForward.z = -0.7071f;
		}
		else
		{
			// This reads the camera transform before UpdateCameraPos applies the new rotation, so
			// it uses the camera's previous orientation.
			camRight.x = mainCamera.transform.right.x;
			camRight.y = 0.0f;
			camRight.z = mainCamera.transform.right.z;
			
			camForward.x = mainCamera.transform.forward.x;
			camForward.y = 0.0f;
			camForward.z = mainCamera.transform.forward.z;
		}
		
		UpdateCameraPos();
	}
	
	/// <summary>
	/// Transform.Find with a plain name searches only direct children. If any of the four children
	/// is missing, Find returns null and .gameObject throws.
	/// </summary>
	public void OnInit()
	{
		lautsprecher_imbiss_01 = transform.Find("lautsprecher_imbiss_01").gameObject;
		lautsprecher_imbiss_02 = transform.Find("lautsprecher_imbiss_02").gameObject;
		lautsprecher_zelte_01 = transform.Find("lautsprecher_zelte_01").gameObject;
		lautsprecher_zelte_02 = transform.Find("lautsprecher_zelte_02").gameObject; 

		lautsprecher_imbiss_01_anim = lautsprecher_imbiss_01.GetComponent<Animation>();
		lautsprecher_imbiss_02_anim = lautsprecher_imbiss_02.GetComponent<Animation>();
		lautsprecher_zelte_01_anim = lautsprecher_zelte_01.GetComponent<Animation>();
		lautsprecher_zelte_02_anim = lautsprecher_zelte_02.GetComponent<Animation>();
	}
	
	/// <summary>
	/// bandMusik 0, 1 or 2 pauses the current music and starts that band's track. Any other value
	/// resumes the regular music.
	/// </summary>
	public void OnActivate()
	{
		if(game.vars.bandMusik==0)
		{
			game.PauseMusic();
			game.StartMusicBand01();
		}
		else if(game.vars.bandMusik==1)
		{
			game.PauseMusic();
			game.StartMusicBand02();
		}
		else if(game.vars.bandMusik==2)
		{
			game.PauseMusic();
			game.StartMusicBand03();
		}
		else
		{
			game.PlayMusic();
		}

		// Drops any selection left over from an earlier activation before the view opens.
		characterSelected = false;
		characterSystem.ResetCharacterAction();
		characterSelected = false;

		// All fifteen models are hidden first, so at most one is visible after the switch below.
		// The Riesig objects are only ever hidden here, because Riesig shows the Gross models.
		zeltImbissStandard.SetActiveRecursively(false);
		zeltImbissBuergerlich.SetActiveRecursively(false);
		zeltImbissSchickimicki.SetActiveRecursively(false);
		zeltKleinStandard.SetActiveRecursively(false);
		zeltKleinBuergerlich.SetActiveRecursively(false);
		zeltKleinSchickimicki.SetActiveRecursively(false);
		zeltMittelStandard.SetActiveRecursively(false);
		zeltMittelBuergerlich.SetActiveRecursively(false);
		zeltMittelSchickimicki.SetActiveRecursively(false);
		zeltGrossStandard.SetActiveRecursively(false);
		zeltGrossBuergerlich.SetActiveRecursively(false);
		zeltGrossSchickimicki.SetActiveRecursively(false);
		zeltRiesigStandard.SetActiveRecursively(false);
		zeltRiesigBuergerlich.SetActiveRecursively(false);
		zeltRiesigSchickimicki.SetActiveRecursively(false);

		// Only the speaker pair that fits the tent type stays active. AnimateLautsprecher drives
		// the same pair.
		if(game.vars.zeltTyp == Game.ZeltTyp.Imbiss)
		{
			lautsprecher_zelte_01.SetActiveRecursively(false);
			lautsprecher_zelte_02.SetActiveRecursively(false); 

			lautsprecher_imbiss_01.SetActiveRecursively(true);
			lautsprecher_imbiss_02.SetActiveRecursively(true);			
		}
		else
		{
			lautsprecher_imbiss_01.SetActiveRecursively(false);
			lautsprecher_imbiss_02.SetActiveRecursively(false); 
			
			lautsprecher_zelte_01.SetActiveRecursively(true);
			lautsprecher_zelte_02.SetActiveRecursively(true); 
		}
		
		switch(game.vars.zeltTyp)
		{
		case Game.ZeltTyp.Imbiss:
			switch(game.vars.zeltDesign)
			{
			case Game.ZeltDesign.Standard:
				zeltImbissStandard.SetActiveRecursively(true);
				break;
			case Game.ZeltDesign.Buergerlich:
				zeltImbissBuergerlich.SetActiveRecursively(true);
				break;
			case Game.ZeltDesign.Schickimicki:
				zeltImbissSchickimicki.SetActiveRecursively(true);
				break;
			}
			break;
		case Game.ZeltTyp.Klein:
			switch(game.vars.zeltDesign)
			{
			case Game.ZeltDesign.Standard:
				zeltKleinStandard.SetActiveRecursively(true);
				break;
			case Game.ZeltDesign.Buergerlich:
				zeltKleinBuergerlich.SetActiveRecursively(true);
				break;
			case Game.ZeltDesign.Schickimicki:
				zeltKleinSchickimicki.SetActiveRecursively(true);
				break;
			}
			break;
		case Game.ZeltTyp.Mittel:
			switch(game.vars.zeltDesign)
			{
			case Game.ZeltDesign.Standard:
				zeltMittelStandard.SetActiveRecursively(true);
				break;
			case Game.ZeltDesign.Buergerlich:
				zeltMittelBuergerlich.SetActiveRecursively(true);
				break;
			case Game.ZeltDesign.Schickimicki:
				zeltMittelSchickimicki.SetActiveRecursively(true);
				break;
			}
			break;
		case Game.ZeltTyp.Gross:
		case Game.ZeltTyp.Riesig:
			switch(game.vars.zeltDesign)
			{
			case Game.ZeltDesign.Standard:
				zeltGrossStandard.SetActiveRecursively(true);
				break;
			case Game.ZeltDesign.Buergerlich:
				zeltGrossBuergerlich.SetActiveRecursively(true);
				break;
			case Game.ZeltDesign.Schickimicki:
				zeltGrossSchickimicki.SetActiveRecursively(true);
				break;
			}
			break;
		}

		// The camera is reset only when the meadow phase raised this flag, and the flag is cleared
		// at once. Otherwise the camera keeps its last position from the previous visit.
		if(wiesenphase.resetZeltCamera)
		{
			ResetCamera();

			wiesenphase.resetZeltCamera = false;
		}

		// Ends any drag still under way when the view was last left, so it can't go on pushing the
		// camera.
		navigationState = NavigationState.Default;
		
		// The view's tutorial shows until it is confirmed once. Navigation stays off until then.
		if(!game.vars.tutorialWiesenphaseZeltansichtDone)
		{
			navigationEnabled = false;
			state = State.Tutorial;
		}
		else
		{
			navigationEnabled = true;
			state = State.Main;
		}
	}
	
	void Update()
	{
	}

	void FixedUpdate()
	{
	}
	
	/// <summary>
	/// Navigation runs before state handling, so the camera moves in the same frame as a click.
	/// Escape in Main or Tutorial returns early, which skips the speaker, light and arrow syncs for
	/// that frame.
	/// </summary>
	public void OnUpdate()
	{
		if(navigationEnabled==true)
		{
			UpdateNavigation();
		}
				
		if(state==State.Main)
		{
			// Leaving the view cancels any pending selection, so no half-given order remains in
			// the character system.
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				state = State.AnsichtPlatzSelected;

				if(characterSelected)
				{
					characterSelected = false;
					characterSystem.ResetCharacterAction();
				}
				
				return;
			}
			else if(Input.GetMouseButtonDown(0))
			{
				// Update World Click

				int layermask = 0;

				Vector3 mousePosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f);

				Ray ray = mainCamera.ScreenPointToRay(mousePosition);

				if(characterSelected==false)
				{
					layermask = 256;
				}
				else
				{
					// character_id still holds the previously selected character here, because it
					// is only overwritten after a character collider is hit.
					if(characterSystem.personal_type[character_id - 2000] == (int)CharacterSystem.PERSONAL_TYPE.BEDIENUNG)
					{
						layermask = 1792;
					}
					else if(characterSystem.personal_type[character_id - 2000] == (int)CharacterSystem.PERSONAL_TYPE.THEKE)
					{
						layermask = 2304;
					}
					else if(characterSystem.personal_type[character_id - 2000] == (int)CharacterSystem.PERSONAL_TYPE.TECHNIK)
					{
						layermask = 6400;
					}
					else if(characterSystem.personal_type[character_id - 2000] == (int)CharacterSystem.PERSONAL_TYPE.PUTZFRAU)
					{
						layermask = 8448;
					}
					else
					{
						layermask = 768;
					}

				}

				Collider collider = RaycastHelper.Raycast(gameObject, ray, 100.0f, layermask);
				
				if(collider!=null)
				{
					// Any character collider the mask can hit needs a parent transform, since
					// parent is dereferenced without a check.
					if(collider.transform.parent.GetComponent<CharacterScript>() != null)
					{
						character_script = collider.transform.parent.GetComponent<CharacterScript>();
						
						character_id = character_script.character_id;
						
						if(characterSelected==false)
						{
							// On success, the type check below indexes personal_type with
							// character_selected_by_player as is, without the 2000 offset used for
							// character_id. The first selection of a type whose tutorial is not
							// done switches to that tutorial and turns navigation off.
							if(characterSystem.SelectPersonalCharacter(character_id)==true)
							{
								if(characterSystem.character_selected_by_player!=-1)
								{
									if(characterSystem.personal_type[characterSystem.character_selected_by_player]==(int)CharacterSystem.PERSONAL_TYPE.THEKE)
									{
										if(game.vars.tutorialPersonalKuecheDone==false)
										{
											navigationEnabled = false;
											state = State.TutorialPersonalKueche;
										}
									}
									else if(characterSystem.personal_type[characterSystem.character_selected_by_player]==(int)CharacterSystem.PERSONAL_TYPE.BEDIENUNG)
									{
										if(game.vars.tutorialPersonalBedienungDone==false)
										{
											navigationEnabled = false;
											state = State.TutorialPersonalBedienung;
										}
									}
									else if(characterSystem.personal_type[characterSystem.character_selected_by_player]==(int)CharacterSystem.PERSONAL_TYPE.PUTZFRAU)
									{
										if(game.vars.tutorialPersonalReinigungDone==false)
										{
											navigationEnabled = false;
											state = State.TutorialPersonalReinigung;
										}
									}
									else if(characterSystem.personal_type[characterSystem.character_selected_by_player]==(int)CharacterSystem.PERSONAL_TYPE.SECURITY)
									{
										if(game.vars.tutorialPersonalSecurityDone==false)
										{
											navigationEnabled = false;
											state = State.TutorialPersonalSecurity;
										}
									}
									else if(characterSystem.personal_type[characterSystem.character_selected_by_player]==(int)CharacterSystem.PERSONAL_TYPE.TECHNIK)
									{
										if(game.vars.tutorialPersonalTechnikerDone==false)
										{
											navigationEnabled = false;
											state = State.TutorialPersonalTechniker;
										}
									}
								}
								
								// The selection stays set even when a tutorial opened, so the
								// order can go on once the box is closed.
								characterSelected = true;
							}
							else
							{
								characterSelected = false;
							}
						}
						else
						{
							// While a character is selected, a click on another character is first
							// tried as an action target. If StartCharacterAction refuses, the old
							// selection is reset and the clicked character is selected instead,
							// with the same tutorial checks.
							if(characterSystem.StartCharacterAction(character_id)==true)
							{
								characterSelected = false;
							}
							else
							{
								characterSelected = false;
								characterSystem.ResetCharacterAction();
								
								if(characterSystem.SelectPersonalCharacter(character_id)==true)
								{
									characterSelected = true;
									
									if(characterSystem.character_selected_by_player!=-1)
									{
										if(characterSystem.personal_type[characterSystem.character_selected_by_player]==(int)CharacterSystem.PERSONAL_TYPE.THEKE)
										{
											if(game.vars.tutorialPersonalKuecheDone==false)
											{
												navigationEnabled = false;
												state = State.TutorialPersonalKueche;
											}
										}
										else if(characterSystem.personal_type[characterSystem.character_selected_by_player]==(int)CharacterSystem.PERSONAL_TYPE.BEDIENUNG)
										{
											if(game.vars.tutorialPersonalBedienungDone==false)
											{
												navigationEnabled = false;
												state = State.TutorialPersonalBedienung;
											}
										}
										else if(characterSystem.personal_type[characterSystem.character_selected_by_player]==(int)CharacterSystem.PERSONAL_TYPE.PUTZFRAU)
										{
											if(game.vars.tutorialPersonalReinigungDone==false)
											{
												navigationEnabled = false;
												state = State.TutorialPersonalReinigung;
											}
										}
										else if(characterSystem.personal_type[characterSystem.character_selected_by_player]==(int)CharacterSystem.PERSONAL_TYPE.SECURITY)
										{
											if(game.vars.tutorialPersonalSecurityDone==false)
											{
												navigationEnabled = false;
												state = State.TutorialPersonalSecurity;
											}
										}
										else if(characterSystem.personal_type[characterSystem.character_selected_by_player]==(int)CharacterSystem.PERSONAL_TYPE.TECHNIK)
										{
											if(game.vars.tutorialPersonalTechnikerDone==false)
											{
												navigationEnabled = false;
												state = State.TutorialPersonalTechniker;
											}
										}
									}
								}
							}
						}						
					}
					else if(collider.GetComponent<CharacterSystemObjectDefine>() != null)
					{
						// Clicks on objects only matter while a character is selected. The tap and
						// grill arrow flags are set before the action is tried, so the arrow
						// disappears even if the action is refused. On refusal the selection
						// stays.
						if(characterSelected==true)
						{
							character_system_object_define = collider.GetComponent<CharacterSystemObjectDefine>();
							
							int object_type = (int)character_system_object_define.objectType;
							
							if(object_type==(int)CharacterSystemObjectDefine.ObjectType.ZAPFANLAGE)
							{
								game.vars.tutorialPfeilZapfanlageDone = true;
							}
							else if(object_type==(int)CharacterSystemObjectDefine.ObjectType.HAEHNCHENGRILL)
							{
								game.vars.tutorialPfeilHaehnchengrillDone = true;
							}
							
							if(characterSystem.StartCharacterAction(object_type)==true)
							{
								characterSelected = false;								
							}
							else
							{
								characterSelected = true;
							}
						}
					}
				}
			}

		}
		else if(state==State.Tutorial)
		{
			// Escape turns navigation back on but leaves state at Tutorial, so only the message
			// box in OnDrawGUI marks this tutorial done.
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				navigationEnabled = true;
				
				if(characterSelected)
				{
					characterSelected = false;
					characterSystem.ResetCharacterAction();
				}

				state = State.Tutorial;

				return;
			}	
		}
		else if(state==State.TutorialPersonalBedienung)
		{
			// For staff tutorials, Escape does the same as confirming the box: it marks the
			// tutorial done and returns to Main.
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				navigationEnabled = true;
				
				game.vars.tutorialPersonalBedienungDone = true;
				
				state = State.Main;
			}	
		}
		else if(state==State.TutorialPersonalKueche)
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				navigationEnabled = true;
				
				game.vars.tutorialPersonalKuecheDone = true;
				
				state = State.Main;
			}	
		}
		else if(state==State.TutorialPersonalReinigung)
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				navigationEnabled = true;
				
				game.vars.tutorialPersonalReinigungDone = true;
				
				state = State.Main;
			}	
		}
		else if(state==State.TutorialPersonalSecurity)
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				navigationEnabled = true;
				
				game.vars.tutorialPersonalSecurityDone = true;
				
				state = State.Main;
			}	
		}
		else if(state==State.TutorialPersonalTechniker)
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				navigationEnabled = true;
				
				game.vars.tutorialPersonalTechnikerDone = true;
				
				state = State.Main;
			}	
		}

		// These syncs run every frame whatever the state, unless an Escape branch above returned
		// early.
		AnimateLautsprecher();
		UpdateScheinwerfer();
		UpdateLightsBuehne();
		UpdatePfeile();
	}
	
	/// <summary>
	/// In the Tutorial state the GUI is disabled while the slider, pad and view buttons are drawn,
	/// so they can't be used. It is enabled again just before the message box. Staff tutorials keep
	/// those controls enabled.
	/// </summary>
	public void OnDrawGUI ()
	{
		game.SetupGUIMatrix();
	
		if(state == State.Tutorial)
		{
			Game.SetGUIEnabled(false);
		}
		else
		{
			Game.SetGUIEnabled(true);
		}
	
		// The slider writes camHeight directly. The camera only follows in the next
		// UpdateCameraPos, which runs through UpdateNavigation while navigationEnabled is true, so
		// slider changes made during a staff tutorial take effect after it closes.
		camHeight = GUI.VerticalSlider(rectSliderZoom, camHeight, 0.0f, 1.0f);
		
		// The overlay is the same in both states. Only the base texture shows the pressed pad
		// while dragging.
		switch(navigationState)
		{
		case NavigationState.Default:
			GUI.DrawTexture(rectNavigation, textureNavigationNormal);
			GUI.DrawTexture(rectNavigation, textureNavigationOverlayNormal);        
			break;
		case NavigationState.Translation:
			GUI.DrawTexture(rectNavigation, textureNavigationPushed);
			GUI.DrawTexture(rectNavigation, textureNavigationOverlayNormal);              
			break;
		}

		// The view buttons only record the request in state and play the click sound.
		if(GUI.Button(wiesenphase.rectButtonAnsichtPlatz, new GUIContent(string.Empty, game.GetText("ID_TOOLTIP_017")), wiesenphase.styleButtonAnsichtPlatz)==true)
		{
			game.PlaySfx(game.sfxButton);
			
			state = State.AnsichtPlatzSelected;
		}
		
		// The current view's button is drawn as a plain texture, not a button, so it can't be
		// clicked.
		GUI.DrawTexture(wiesenphase.rectButtonAnsichtZelt, wiesenphase.textureAnsichtZeltDisabled);
		
		if(GUI.Button(wiesenphase.rectButtonAnsichtBuero, new GUIContent(string.Empty, game.GetText("ID_TOOLTIP_019")), wiesenphase.styleButtonAnsichtBuero)==true)
		{
			game.PlaySfx(game.sfxButton);
			
			state = State.AnsichtBueroSelected;
		}

		if(state==State.Tutorial)
		{
			Game.SetGUIEnabled(true);

			// DrawMessageBoxTutorial returning true closes the tutorial. It also turns navigation
			// back on and stores the done flag, so the tutorial is not shown again.
			if(game.DrawMessageBoxTutorial("ID_MSG_TUTORIAL_WIESENPHASE_ZELTANSICHT")==true)
			{
				navigationEnabled = true;
				
				game.vars.tutorialWiesenphaseZeltansichtDone = true;
				
				state = State.Main;
			}
		}
		else if(state==State.TutorialPersonalBedienung)
		{
			Game.SetGUIEnabled(true);
			
			if(game.DrawMessageBoxTutorial("ID_MSG_TUTORIAL_PERSONAL_BEDIENUNG")==true)
			{
				navigationEnabled = true;
				
				game.vars.tutorialPersonalBedienungDone = true;
				
				state = State.Main;
			}
		}
		else if(state==State.TutorialPersonalKueche)
		{
			Game.SetGUIEnabled(true);
			
			if(game.DrawMessageBoxTutorial("ID_MSG_TUTORIAL_PERSONAL_KUECHE")==true)
			{
				navigationEnabled = true;
				
				game.vars.tutorialPersonalKuecheDone = true;
				
				state = State.Main;
			}
		}
		else if(state==State.TutorialPersonalReinigung)
		{
			Game.SetGUIEnabled(true);
			
			if(game.DrawMessageBoxTutorial("ID_MSG_TUTORIAL_PERSONAL_REINIGUNG")==true)
			{
				navigationEnabled = true;
				
				game.vars.tutorialPersonalReinigungDone = true;
				
				state = State.Main;
			}
		}
		else if(state==State.TutorialPersonalSecurity)
		{
			Game.SetGUIEnabled(true);
			
			if(game.DrawMessageBoxTutorial("ID_MSG_TUTORIAL_PERSONAL_SECURITY")==true)
			{
				navigationEnabled = true;
				
				game.vars.tutorialPersonalSecurityDone = true;
				
				state = State.Main;
			}
		}
		else if(state==State.TutorialPersonalTechniker)
		{
			Game.SetGUIEnabled(true);
			
			if(game.DrawMessageBoxTutorial("ID_MSG_TUTORIAL_PERSONAL_TECHNIKER")==true)
			{
				navigationEnabled = true;
				
				game.vars.tutorialPersonalTechnikerDone = true;
				
				state = State.Main;
			}
		}
	}
	
	/// <summary>
	/// Scrolling up, a positive axis value, lowers camHeight, which drops the camera and flattens
	/// the pitch. For example, 0.5 with a scroll of 0.1 becomes 0.4, giving y = 4.5 + 0.4 * 9.5 =
	/// 8.3 and a pitch of Lerp(15, 60, 0.4) = 33.
	/// </summary>
	void UpdateNavigation()
	{		
		camHeight -= Input.GetAxis("Mouse ScrollWheel");
		camHeight = Mathf.Clamp01(camHeight);
		
		camRotationAngleX = Mathf.Lerp(camAngleHeightMin, camAngleHeightMax, camHeight);
		
		// set point where mouse pointer hover
		Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f); //only x and y
		
		// transform into own coord system
		Vector3 pos = GUI.matrix.inverse.MultiplyPoint3x4(mousePos);
		// The inverse GUI matrix maps screen pixels into the scaled GUI space. Input counts y from
		// the bottom and GUI from the top, so y is flipped against GUI_HEIGHT.
		pos.y = Game.GUI_HEIGHT - pos.y;
		
		// mouse left button is still pressed?
		bool mouseLeftHold = Input.GetMouseButton(0);
		
		float x, y, lensqr, z;
		
		switch (navigationState) 
		{
		case NavigationState.Default:
			if(mouseLeftHold==true)
			{
				if(rectNavigation.Contains(pos)==true)
				{
					// A drag starts only within 94 GUI units of the pad's center, and the pad's
					// half width is 128. It checks the button being held, not freshly pressed, so
					// moving into the inner circle with the button already held also starts a
					// drag.
					x = pos.x - (rectNavigation.x + 0.5f * rectNavigation.width);
					y = pos.y - (rectNavigation.y + 0.5f * rectNavigation.height);
					lensqr = Mathf.Sqrt(x*x + y*y);

					if( lensqr < 94.0f) 
					{
						navigationState = NavigationState.Translation;
					}
				}
			}
			
			if(navigationState==NavigationState.Default)
			{
				// The keyboard pans only while no drag is active. z is negated and then
				// subtracted, so pressing up with a vertical axis of 1 at deltaTime 0.02 moves 20
				// * 0.02 = 0.4 units along camForward.
				x = CAM_KEYBOARD_MOVE_SPEED * Input.GetAxis("Horizontal");
				
				z = CAM_KEYBOARD_MOVE_SPEED * -Input.GetAxis("Vertical");
				
				if((x!=0.0f) || (z!=0.0f))
				{
					x = Mathf.Clamp(x, CAM_SPEED_MIN, CAM_SPEED_MAX);
					z = Mathf.Clamp(z, CAM_SPEED_MIN, CAM_SPEED_MAX);
					
					camPosition += x * Time.deltaTime * camRight;
					camPosition -= z * Time.deltaTime * camForward;
					
					camPosition.x = Mathf.Clamp(camPosition.x, camPositionMinX, camPositionMaxX);
					camPosition.z = Mathf.Clamp(camPosition.z, camPositionMinZ, camPositionMaxZ);
				}
			}
			
			break;
			
		case NavigationState.Translation:
			
			if(mouseLeftHold==false)
			{
				navigationState = NavigationState.Default;
			}
			else
			{
				// The cursor's offset from the pad center, in GUI units, becomes the speed,
				// clamped per axis to ±20. For example, 50 right and 10 below gives x = 20 and y =
				// 10, so the camera moves 20 * dt along camRight and 10 * dt backward, since GUI y
				// grows downward.
				x = pos.x - (rectNavigation.x + 0.5f * rectNavigation.width);
				y = pos.y - (rectNavigation.y + 0.5f * rectNavigation.height);
				
				lensqr = x*x + y*y;
				
				// At the exact center, len is 0 and the camera does not move.
				float len = (lensqr > float.Epsilon) ? Mathf.Sqrt(lensqr) : 0.0f;
				
				if(len > 0.0f)
				{
					x = Mathf.Clamp(x, CAM_SPEED_MIN, CAM_SPEED_MAX);
					y = Mathf.Clamp(y, CAM_SPEED_MIN, CAM_SPEED_MAX);
					
					camPosition += x * Time.deltaTime * camRight;
					camPosition -= y * Time.deltaTime * camForward;
					
					camPosition.x = Mathf.Clamp(camPosition.x, camPositionMinX, camPositionMaxX);
					camPosition.z = Mathf.Clamp(camPosition.z, camPositionMinZ, camPositionMaxZ);
				}
			}
			break;
		}
		
		// Applied on every call, even without panning, so zoom changes from the wheel or slider
		// take effect.
		UpdateCameraPos();
	}
	
	/// <summary>
	/// Recomputes height from camHeight and clamps all three axes. camPosition itself is not
	/// changed here. The rotation is pitch about the local x axis followed by yaw about up.
	/// Position and rotation are set as local values, so they are relative to the camera's parent.
	/// </summary>
	void UpdateCameraPos()
	{		
		Vector3 pos = camPosition;
		pos.y = camPositionMinY + camHeight * (camPositionMaxY - camPositionMinY);
		
		pos.x = Mathf.Clamp(pos.x, camPositionMinX, camPositionMaxX);
		pos.y = Mathf.Clamp(pos.y, camPositionMinY, camPositionMaxY);
		pos.z = Mathf.Clamp(pos.z, camPositionMinZ, camPositionMaxZ);
		
		Quaternion rot = Quaternion.AngleAxis(camRotationAngleY, Vector3.up) * Quaternion.AngleAxis(camRotationAngleX, Vector3.right);
		
		mainCamera.transform.localPosition = pos;
		mainCamera.transform.localRotation = rot;
	}

	/// <summary>
	/// Only the speaker pair for the current tent type is driven. During a sound-system or
	/// power-outage event both speakers stop. Otherwise "main" is restarted whenever it is not
	/// playing, so it repeats even if the clip itself does not loop.
	/// </summary>
	void AnimateLautsprecher()
	{
		if(game.vars.zeltTyp == Game.ZeltTyp.Imbiss)
		{
			if((characterSystem.event_soundsystem==true)||(characterSystem.event_stromausfall==true))
			{
				lautsprecher_imbiss_01_anim.Stop();
				lautsprecher_imbiss_02_anim.Stop();
			}
			else
			{
				if(!lautsprecher_imbiss_01_anim.IsPlaying("main"))
				{
					lautsprecher_imbiss_01_anim.Play("main");
				}
				
				if(!lautsprecher_imbiss_02_anim.IsPlaying("main"))
				{
					lautsprecher_imbiss_02_anim.Play("main");
				}
			}
		}
		else
		{
			if((characterSystem.event_soundsystem==true)||(characterSystem.event_stromausfall==true))
			{
				lautsprecher_zelte_01_anim.Stop();
				lautsprecher_zelte_02_anim.Stop(); 
			}
			else
			{
				if(!lautsprecher_zelte_01_anim.IsPlaying("main"))
				{
					lautsprecher_zelte_01_anim.Play("main");
				}
				
				if(!lautsprecher_zelte_02_anim.IsPlaying("main"))
				{
					lautsprecher_zelte_02_anim.Play("main");
				}
			}
		}
	}
	
	/// <summary>
	/// A spotlight shines only during a celebrity appearance with no power outage. Imbiss uses its
	/// own light and every other tent type uses the tent light. In all other cases both are off.
	/// </summary>
	void UpdateScheinwerfer()
	{
		if(game.vars.promiAuftritt) 
		{
			if(characterSystem.event_stromausfall==false)
			{
				if(game.vars.zeltTyp == Game.ZeltTyp.Imbiss)
				{
					scheinwerferImbiss.enabled = true;
					scheinwerferZelte.enabled = false;
				}
				else
				{
					scheinwerferImbiss.enabled = false;
					scheinwerferZelte.enabled = true;
				}
			}
			else
			{
				scheinwerferImbiss.enabled = false;
				scheinwerferZelte.enabled = false;
			}
		}
		else 
		{
			scheinwerferImbiss.enabled = false;
			scheinwerferZelte.enabled = false;
		}
	}
	
	/// <summary>
	/// All three stage lights are on only during a band performance with no power outage. They are
	/// turned off in both other cases.
	/// </summary>
	void UpdateLightsBuehne()
	{
		if(game.vars.bandAuftritt) 
		{
			if(characterSystem.event_stromausfall==false)
			{				
				if(farblicht01.enabled==false)
				{
					farblicht01.enabled = true;
				}
				
				if(farblicht02.enabled==false)
				{
					farblicht02.enabled = true;
				}
				
				if(farblicht03.enabled==false)
				{
					farblicht03.enabled = true;
				}
			}
			else
			{
				if(farblicht01.enabled==true)
				{
					farblicht01.enabled = false;
				}
				
				if(farblicht02.enabled==true)
				{
					farblicht02.enabled = false;
				}
				
				if(farblicht03.enabled==true)
				{
					farblicht03.enabled = false;
				}
			}
		}
		else 
		{
			if(farblicht01.enabled==true)
			{
				farblicht01.enabled = false;
			}
			
			if(farblicht02.enabled==true)
			{
				farblicht02.enabled = false;
			}
			
			if(farblicht03.enabled==true)
			{
				farblicht03.enabled = false;
			}
		}
	}
	
	void UpdatePfeile()
	{
		// Each arrow stays visible until its flag is set. Clicking the matching object while a
		// character is selected sets the flag in OnUpdate. active is checked first, so
		// SetActiveRecursively, which also switches the children, is called only when the state
		// actually changes.
		if(game.vars.tutorialPfeilZapfanlageDone==true)
		{
			if(pfeilZapfanlage.active==true)
			{
				pfeilZapfanlage.SetActiveRecursively(false);
			}
		}
		else
		{
			if(pfeilZapfanlage.active==false)
			{
				pfeilZapfanlage.SetActiveRecursively(true);
			}
		}		
		
		if(game.vars.tutorialPfeilHaehnchengrillDone==true)
		{
			if(pfeilHaehnchengrill.active==true)
			{
				pfeilHaehnchengrill.SetActiveRecursively(false);
			}
		}
		else
		{
			if(pfeilHaehnchengrill.active==false)
			{
				pfeilHaehnchengrill.SetActiveRecursively(true);
			}
		}	
	}
}
