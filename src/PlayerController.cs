/*
 * Drives a first-person player. Each frame it moves the body by an on-screen joystick, scans for
 * enemies to lock the camera on, runs automatic M16 fire, and checks the win and death conditions.
 * UI buttons call the public methods to fire, aim, jump, switch weapon and toggle stealth.
 * TypeGun, chosen by EnableGuns, decides what ShotFire does; hitscan weapons go through
 * FireRayCast, which reads the tag of the hit collider and lowers HP on the enemy's
 * EnemyController, reached through PosredEnemyContrl. AutoNavodka is shared between Update, which
 * picks and drops a target, and LateUpdate, which turns the camera toward it. ShotFire, Jump and
 * VibOnOffGuns do nothing unless Time.timeScale is 1, and the death sequence sets it to 0.
 */
using UnityEngine;
using UnityEngine.UI;


public class PlayerController : MonoBehaviour {

	public float SpeedMove;
	public float SpeedRotat;
	public Animator AnimatorPistol;
	public Animation AnimationCatana;
	public Animation DeadBlood;
	public Animation AnimationPistol;
	public Animation AnimationM16;
	public Animation AnimationDrob;
	public Animation AnimationDropParent;
	public AnimationClip animCatana;
	public AnimationClip deadbloodAnim;
	public AnimationClip AnimPistol;	// Анимация стрельбы
	public AnimationClip AnimPostolAimOn;	// Анимация прицеливания
	public AnimationClip AnimPostolAimOff;	// Анимация Снятия прицела
	public AnimationClip Anim16;	// Анимация стрельбы
	public AnimationClip Anim16AnimOn;	// Анимация прицеливания
	public AnimationClip Anim16AimOff;	// Анимация Снятия прицела
	public AnimationClip AnimDrob;	// Анимация стрельбы
	public AnimationClip AnimDrobAimOn;	// Анимация прицеливания
	public AnimationClip AnimDrobAimOff;	// Анимация Снятия прицела

	/// <summary>
	/// FixedUpdate sets this back to 0 on the next physics step, so a 1 written here lasts at most
	/// one fixed step.
	/// </summary>
	public int FireShot; // Стрелянул Ли

	/// <summary>
	/// These three flags remember the zoom state of each weapon. AimNavod sets them to 1 or 0, and
	/// EnableGuns reads them so a weapon comes back zoomed if it was left zoomed.
	/// </summary>
	int PistAim; //Пистолет в прицеле
	int M16Aim; //M16 в прицеле
	int ShotGunAim; // Дробовик в прицеле


	/// <summary>
	/// Update clamps any value at or below 0 to 0 and starts the death sequence; OnTriggerEnter
	/// with a "Death" tag sets it to 0 directly.
	/// </summary>
	public int HP = 100; // Здоровье игрока
	public Text TextHP;
	public Text TextHeadShot; // Текст попадания в голову
	public Text TextStels; // Текст попадания в голову
	public AnimationClip clipHeadShot;
	/// <summary>
	/// This is 1 while a jump is cooling down. Jump sets it, and Update clears it once tm2 reaches
	/// 2 seconds.
	/// </summary>
	public int _Jump;
	public Kills _Kills;
	/// <summary>
	/// This is 0 until the death animation has been started, then 1, so the blood animation is
	/// started only once.
	/// </summary>
	int death; // Мертв ли игрок
	/// <summary>
	/// Counts seconds since death in Update. The result menu opens once it passes 3 and the blood
	/// animation has ended.
	/// </summary>
	float timeVideo;
	/// <summary>
	/// Reset to 0 by each timed shot, by ShotFireStop and by EnableGuns.
	/// </summary>
	float tmM16; // Таймер м16 стрельбы
	/// <summary>
	/// Set to 1 after the first ad call on death, so that call is made once.
	/// </summary>
	int stopStartVid; // Заглушка для стопа видео рекламы по таймеру

	//Музыка для стрельбы каждого оружия
	public AudioSource AudioSourcePistol;
	public AudioSource AudioSourceShirik;
	public AudioSource AudioSourceCatana;
	public AudioSource AudioSourceM16;
	public AudioSource AudioSourceDrob;

	//Клипы музыки
	public AudioClip clipShootPistol;
	public AudioClip clipShirik;
	public AudioClip clipCatana;
	public AudioClip clipM16;
	public AudioClip clipDrob;
	/// <summary>
	/// This is 1 while the M16 trigger is held. ShotFire sets it, ShotFireStop and EnableGuns clear
	/// it, and Update fires while it is 1.
	/// </summary>
	int M16Fire; // Диспет стрельбы м16

	/// <summary>
	/// 0 means no lock; 1 means LateUpdate keeps the camera on GameObjectNavod; 2 means the player
	/// took over, and no new lock is taken until the aim ray leaves every enemy part.
	/// </summary>
	public int AutoNavodka; // Автоматическое наведения, Блокировка
	/// <summary>
	/// LateUpdate turns a 1 here into a switch from lock state 1 to state 2, and consumes it by
	/// resetting it to 0.
	/// </summary>
	public int ClickJoyRight;
	/// <summary>
	/// This is 1 while the move control is held. ClickDownRightJoysik sets it, ClickUpRightJoysik
	/// clears it, and it decides whether the footstep sound plays.
	/// </summary>
	public int ClickJoyLeft;

	public AnimatorStateInfo ASIPistol; // Для пистолета, получение состояния анимации

	/// <summary>
	/// These four tags decide how much damage a hit does in FireRayCast, and which colliders Update
	/// may lock onto.
	/// </summary>
	public string TagHips; // Тэг подключичного пояса врага
	public string TagFoot; // Тэг ноги
	public string TagSpine; // Тэг позвоночника при ранении
	public string TagHead; // Тэг головы при попадании
	/// <summary>
	/// FireRayCast fills this one, while the lock scan in Update fills hitNav, so the two raycasts
	/// don't overwrite each other.
	/// </summary>
	public RaycastHit hit;
	public RaycastHit hitNav; // Для наводки по врагам
	/// <summary>
	/// The locked body-part object; LateUpdate reads its enemy's HP through its PosredEnemyContrl
	/// component.
	/// </summary>
	public GameObject GameObjectNavod;

	public GameObject RayObject; // Спавн откуда луч
	public GameObject ShirikenPrefab; // Спавн с какого пррефабриката спавнить Сюрекен
	public GameObject DartPrefab; // Спавн с какого пррефабриката спавнить Дротик
	public GameObject _MainCamera;
	public SphereCollider _SphereCollider; // Для пропуска луча, и стрельбы от коллайдера, состояние вкл/выкл

	public float JumpForce; // Сила прыжка
	public float tm2;
	public float ForceShiriken; // Сила выстрела сюрекена

	//Для камеры
	public Image ImageJoyRight; // Только для получения SetActive
	public Image ImageJoyLeft;
	public SimpleSmoothMouseLook _SimpleSmoothMouseLook;
	
	public float MaxRotUp; // Высылаются из SimpleSmoothMouseLook
	public float MaxRotDown;

	Vector2 _smoothMouse; // Только для оси Y
	Vector2 _mouseAbsolute; // Только для оси x


	public Vector2 sensitivity = new Vector2(2f, 2f); // Чувствительность по горизонтали и вертикали
	public Vector2 smoothing = new Vector2(3f, 3f); // Сглаживание хз как работает вроде просто плавность от 1до 10

	public Vector2 clampInDegrees = new Vector2(360f, 180f); // Здесь мы включаем свободную камеру. По вертикали не ставь 360f - персонаж опрокинется.
	public Vector2 targetDirection;
    public Vector2 targetCharacterDirection;

	// Для оружий
	public int TypeGun;
	public GameObject PosRotGunPistol; // Позиция передвижения руки с пистолетом
	public GameObject Gun; // Обьект пистолета
	public GameObject M16; // Обьект М16
	public GameObject Bow; // Лука
	public GameObject PosRotCatana;
	public GameObject Catana; // Обьект Катаны КАТАНЫШ
	public GameObject ShotGun; // Обьект Дробовика
	public GameObject ImageGuns; // Для появления синей шкалы, когда нажимаем кнопку выбора оружия
	
	public MeshRenderer MusFlashPist1; // Обьект, вспышка пистолет левый
	public MeshRenderer MusFlashPist2; // Обьект, вспышка пистолет правый
	public MeshRenderer MusFlashM161; // Обьект, вспышка м16 левый
	public MeshRenderer MusFlashM162; // Обьект, вспышка м16 правый

	public GameObject BloodPrefab;

	public GameObject MenuVin;
	public Text textRsult;

	public int Coins;
	
	/// <summary>
	/// While this is nonzero, ClickDownRightJoysik ignores presses.
	/// </summary>
	public int BlockJoy;
	public int BlockJoy2;

	// Для прицела

	public int Stels; 
	/// <summary>
	/// AimNavod briefly raises it to 2 when lowering the sight and then resets it to 0. Update
	/// drops any target lock while it is 0.
	/// </summary>
	public int Aim; // 1-Включен 0-Выключен
	public Image StelsImage;
	public Sprite spriteStels1;
	public Sprite spriteStels2;
	public AudioSource AudioSourcePlayer;
	public AudioClip clipWalk;
	public AudioClip Run;
	public GameObject Target; // прицел
	public Bow _Bow;

	// Use this for initialization
	void Start () {
		// A Vector3 assigned to a Vector2 drops z, so only the x and y angles are kept.
		targetDirection = transform.localRotation.eulerAngles; 
		// угол поворота относительно локального прямогульного пространства
		
	}
	
	/// <summary>
	/// This runs after every Update in the frame, so the turn toward a locked target is applied
	/// after that frame's Update work.
	/// </summary>
	void LateUpdate()
    {
		if (AutoNavodka == 1)
        {
			// Once the locked enemy's HP is 0 or less, the lock ends and any pending
			// right-joystick click is discarded.
			if (GameObjectNavod.GetComponent <PosredEnemyContrl>()._EnemyController.HP > 0)
			{
				// The body copies only the camera's yaw and keeps its own x and z tilt, so it
				// turns with the locked camera without tipping.
				_MainCamera.transform.rotation = Quaternion.LookRotation(GameObjectNavod.transform.position - _MainCamera.transform.position);
				transform.rotation = Quaternion.Euler(transform.eulerAngles.x, _MainCamera.transform.eulerAngles.y, transform.eulerAngles.z);
			}
            else
            {
				AutoNavodka = 0;
				ClickJoyRight = 0;
			}
			// A right-joystick click hands control back to the player by moving to state 2, which
			// Update keeps from relocking until the ray leaves enemy parts.
			if (ClickJoyRight == 1)
			{
				AutoNavodka = 2;
				ClickJoyRight = 0;
			}

			// Only the touch at index numTouch is checked, and only in its Began phase, so a held
			// finger triggers this once.
			if (Input.touchCount > 0)
			{
				// Если палец коснулся экрана...
				if (Input.GetTouch(_SimpleSmoothMouseLook.numTouch).phase == TouchPhase.Began)
				{
					// Позволяем пользователю регулировать поворот
					AutoNavodka = 2;
				}
			}
		}


	}
	
	/// <summary>
	/// The order is: automatic fire, then the win and death checks, then the HP text and jump
	/// cooldown, then movement and target scanning, which run only while HP is above 0.
	/// </summary>
	void Update () {

		// Two paths fire while the trigger is held: a shot whenever the fire animation is idle,
		// which also restarts it, and a shot each time tmM16 passes 0.1 s. With 0.03 s frames, the
		// timer path fires on the 4th frame (0.12), and both paths can fire in the same frame.
		if (M16Fire == 1)
		{
			if (!AnimationM16.isPlaying)
			{
				AudioSourceM16.clip = clipM16;
				AudioSourceM16.Play();
				MusFlashM161.enabled = true;
				MusFlashM162.enabled = true;
				FireRayCast();
				AnimationM16.clip = Anim16;
				AnimationM16.Play();
			}

			tmM16 += Time.deltaTime; // Перезарядка
			if (tmM16 > 0.1f)
			{
				AudioSourceM16.clip = clipM16;
				AudioSourceM16.Play();	
				MusFlashM161.enabled = true;
				MusFlashM162.enabled = true;
				FireRayCast();
				tmM16 = 0;
			}
		}

		// An inactive MenuVin marks the first frame of the win, so the ad call, the result text
		// and the coin award happen once; later frames only keep the menu shown.
		if (_Kills._Kills >= 20)
		{
            if (!MenuVin.activeSelf)
            {
                AppodealAds.Unity.Api.Appodeal.show(1);
                textRsult.text = "KILL -" + _Kills._Kills + "\nCOINS +" + _Kills._Kills;
                // Coins are stored in PlayerPrefs and gain one per kill: 20 kills turn a saved 50
                // into 70.
                int coins = PlayerPrefs.GetInt("Coins");
                coins += _Kills._Kills;
                PlayerPrefs.SetInt("Coins", coins);
            }
            MenuVin.SetActive(true);
		}





		// Clamping to 0 keeps the HP text from showing a negative number after heavy damage.
		if (HP <= 0)
		{
			HP = 0;

			if (death == 0)
			{
				DeadBlood.gameObject.SetActive(true);
				DeadBlood.clip = deadbloodAnim;
				DeadBlood.Play();
				death = 1;
			}

			// This runs from the same frame the blood animation starts, because death became 1
			// just above.
			if (death == 1)
            {
				if (stopStartVid == 0)
				{
					AppodealAds.Unity.Api.Appodeal.show(1);
					stopStartVid = 1;
				}

				timeVideo += Time.deltaTime;
				// The menu waits at least 3 seconds and for the blood animation to end. Setting
				// timeScale to 0 then blocks ShotFire, Jump and VibOnOffGuns and stops
				// deltaTime-based timers.
				if (timeVideo > 3f && !DeadBlood.isPlaying)
				{
					// If the win check above already opened the menu, no second coin award is made
					// here.
					if (!MenuVin.activeSelf)
					{
						textRsult.text = "KILL -" + _Kills._Kills + "\nCOINS +" + _Kills._Kills;
						int coins = PlayerPrefs.GetInt("Coins");
						coins += _Kills._Kills;
						PlayerPrefs.SetInt("Coins", coins);
					}
					MenuVin.SetActive(true);
					Time.timeScale = 0;
				}
					
			}
		}



		TextHP.text = HP.ToString();
		// tm2 counts only while _Jump is 1, so another jump is refused for 2 seconds after each
		// jump.
		if (_Jump == 1)
		{
			tm2 += Time.deltaTime;
			if (tm2 >= 2f)
			{
				_Jump = 0;
				tm2 = 0;
			}
		}


		if (HP > 0)
        {

			

			// With the sight down no lock may stay, so the state is set back to 0 every frame.
			if (Aim == 0)
			{
				AutoNavodka = 0;
			}

			ASIPistol = AnimatorPistol.GetCurrentAnimatorStateInfo(0); // Для узнавая нажат ли песл анимации прицеливания

			// Движение Джостика влево и вправо, и бег обычный
			if (Stels == 0)
            {
				// The joystick knob's anchored offset is used as a raw speed factor: an offset of
				// (0, 50) with SpeedMove 0.1 moves 5 units per second forward.
				transform.position += transform.forward * ImageJoyRight.rectTransform.anchoredPosition.y * SpeedMove * Time.deltaTime;
				transform.position += transform.right * ImageJoyRight.rectTransform.anchoredPosition.x * SpeedMove * Time.deltaTime;

				if (ClickJoyLeft == 1) // Звук работы
				{
					// The clip starts only when nothing is playing, so it repeats after each end,
					// and a stealth toggle changes the sound only after the current clip finishes.
					if (!AudioSourcePlayer.isPlaying)
					{
						AudioSourcePlayer.clip = Run;
						AudioSourcePlayer.Play();
					}
				}
				else
				{
					AudioSourcePlayer.clip = null;
					AudioSourcePlayer.Stop();
				}

			}

			// Медленный бег при включенной невидимости
			if (Stels == 1)
			{
				// Halving SpeedMove turns the (0, 50) example into 2.5 units per second.
				transform.position += transform.forward * ImageJoyRight.rectTransform.anchoredPosition.y * SpeedMove/2 * Time.deltaTime;
				transform.position += transform.right * ImageJoyRight.rectTransform.anchoredPosition.x * SpeedMove/2 * Time.deltaTime;

				if (ClickJoyLeft == 1) // Звук работы
				{
					if (!AudioSourcePlayer.isPlaying)
					{
						AudioSourcePlayer.clip = clipWalk;
						AudioSourcePlayer.Play();
					}
				}
				else
				{
					AudioSourcePlayer.clip = null;
					AudioSourcePlayer.Stop();
				}

			}

			//Движения Лучей автоматического вииденья
			if (AutoNavodka == 0 || AutoNavodka == 2)
            {
				if (Physics.Raycast(RayObject.transform.position, RayObject.transform.forward, out hitNav))
				{
					if (hitNav.collider)
					{
						// A new lock needs state 0 and the sight up; in state 2 the scan only
						// watches for the ray to leave enemy parts.
						if (hitNav.transform.gameObject.tag == TagHips || hitNav.transform.gameObject.tag == TagFoot || hitNav.transform.gameObject.tag == TagSpine || hitNav.transform.gameObject.tag == TagHead)
						{
							if (AutoNavodka == 0 && Aim == 1)
							{
								GameObjectNavod = hitNav.transform.gameObject;

								// The hit part must carry PosredEnemyContrl with a living enemy
								// before state 1 is entered.
								if (GameObjectNavod.GetComponent<PosredEnemyContrl>() && GameObjectNavod.GetComponent<PosredEnemyContrl>()._EnemyController.HP > 0)
								{
									AutoNavodka = 1;
								}
							}
						}
						else if (AutoNavodka == 2 || AutoNavodka == 1)
						{
							// Looking at anything other than an enemy part, or at nothing, ends
							// both a lock and a player override, so the next enemy under the ray
							// can be locked while the sight is up.
							AutoNavodka = 0;
						}
					}
					else if (AutoNavodka == 2 || AutoNavodka == 1)
					{
						AutoNavodka = 0;
					}
				}
				else if (AutoNavodka == 2 || AutoNavodka == 1)
				{
					AutoNavodka = 0;
				}

			}


		}
	}

	void FixedUpdate()
    {
		if (FireShot == 1)
        {
			FireShot = 0;
		}
	}

	/// <summary>
	/// Called when fire is released; only the M16 keeps firing by itself, so only TypeGun 5 needs
	/// stopping.
	/// </summary>
	public void ShotFireStop()
	{
		

		if (TypeGun == 5)
        {
			AnimationM16.Stop();

			M16Fire = 0;
			tmM16 = 0;
		}
	}

	/// <summary>
	/// Casts one ray from RayObject along its forward axis and reacts to the first collider by its
	/// tag. Each tag branch places TolkNap, applies a distance effect (except for head hits) and
	/// then a per-weapon damage; types other than 0, 5 and 7 add no weapon damage. A pistol hip hit
	/// at 10 units takes 30 HP and sends the enemy after the player; at 30 units it takes 100 + 30
	/// = 130.
	/// </summary>
	public void FireRayCast()
    {
		
		if (Physics.Raycast(RayObject.transform.position, RayObject.transform.forward, out hit))
        {
            if (hit.collider)
            {
				if (hit.transform.gameObject.tag == TagHips)
                {
						Instantiate(BloodPrefab, hit.point, Quaternion.identity);

						// TolkNap is moved to the hit point, turned to face back toward RayObject
						// and parented to the hit part, so it follows the body.
						hit.transform.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.ObjectTolk = hit.transform.gameObject;
						hit.transform.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.TolkNap.transform.position = hit.point;
						hit.transform.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.TolkNap.transform.rotation = Quaternion.LookRotation(RayObject.transform.position - hit.transform.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.ObjectTolk.transform.position);
						hit.transform.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.TolkNap.transform.SetParent(hit.transform.gameObject.transform);

						// Beyond 27 units a hit takes 100 HP outright and, in stealth, plays the
						// stealth text. Closer hits instead give the enemy the player and its
						// camera and set GoNavMesh to 1.
						if (hit.distance > 27)
						{
							hit.transform.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.HP -= 100;
								
							if (Stels == 1)
							{
								TextStels.gameObject.GetComponent<Animation>().clip = clipHeadShot;
								TextStels.gameObject.GetComponent<Animation>().Play();
							}
						}
						else
						{ 
							// Если наведенные рейкасты не после убийства попали прямо на игрока
							hit.transform.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.ObjectPlayer = gameObject;
							hit.transform.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.ObjectCamera = gameObject.GetComponentInChildren<Camera>().gameObject;
							hit.transform.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.GoNavMesh = 1;
						}
					
					// Weapon damage comes on top of the distance effect above.
					if (TypeGun == 0)
                    {
						hit.transform.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.HP -= 30;
					}

					if (TypeGun == 5)
					{
						hit.transform.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.HP -= 10;
					}

					

                    if (TypeGun == 7) // 7 дробовик
                    {
						hit.transform.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.HP -= 80;
					}														
				}
                // Foot hits take the same steps and damages as hip hits.
                if (hit.transform.gameObject.tag == TagFoot)
                {
						Instantiate(BloodPrefab, hit.point, Quaternion.identity);

						hit.transform.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.ObjectTolk = hit.transform.gameObject;
						hit.transform.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.TolkNap.transform.position = hit.point;
						hit.transform.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.TolkNap.transform.rotation = Quaternion.LookRotation(RayObject.transform.position - hit.transform.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.ObjectTolk.transform.position);
						hit.transform.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.TolkNap.transform.SetParent(hit.transform.gameObject.transform);

						if (hit.distance > 27)
						{
							hit.transform.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.HP -= 100;
								
							if (Stels == 1)
							{
								TextStels.gameObject.GetComponent<Animation>().clip = clipHeadShot;
								TextStels.gameObject.GetComponent<Animation>().Play();
							}
						}
						else
						{
							// Если наведенные рейкасты не после убийства попали прямо на игрока
							hit.transform.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.ObjectPlayer = gameObject;
							hit.transform.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.ObjectCamera = gameObject.GetComponentInChildren<Camera>().gameObject;
							hit.transform.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.GoNavMesh = 1;
						}

					

					if (TypeGun == 0)
					{
						hit.transform.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.HP -= 30;
					}

					if (TypeGun == 5)
					{
						hit.transform.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.HP -= 10;
					}

					if (TypeGun == 7) // 7 дробовик
					{
						hit.transform.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.HP -= 80;
					}
				}
                // Spine hits take the same steps but hit harder with the pistol (40) and the M16
                // (15); the shotgun stays at 80.
                if (hit.transform.gameObject.tag == TagSpine)
                {
						Instantiate(BloodPrefab, hit.point, Quaternion.identity);

						hit.transform.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.ObjectTolk = hit.transform.gameObject;
                        hit.transform.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.TolkNap.transform.position = hit.point;
                        hit.transform.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.TolkNap.transform.rotation = Quaternion.LookRotation(RayObject.transform.position - hit.transform.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.ObjectTolk.transform.position);
                        hit.transform.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.TolkNap.transform.SetParent(hit.transform.gameObject.transform);

                        if (hit.distance > 27)
						{
							hit.transform.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.HP -= 100;
								
							if (Stels == 1)
							{
								TextStels.gameObject.GetComponent<Animation>().clip = clipHeadShot;
								TextStels.gameObject.GetComponent<Animation>().Play();
							}

						}
						else
						{
							

							// Если наведенные рейкасты не после убийства попали прямо на игрока
							hit.transform.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.ObjectPlayer = gameObject;
								hit.transform.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.ObjectCamera = gameObject.GetComponentInChildren<Camera>().gameObject;
								hit.transform.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.GoNavMesh = 1;
						}

					
					if (TypeGun == 0)
					{
						hit.transform.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.HP -= 40;
					}

					if (TypeGun == 5)
					{
						hit.transform.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.HP -= 15;
					}

					if (TypeGun == 7) // 7 дробовик
					{
						hit.transform.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.HP -= 80;
					}
				}
                // Head hits skip the distance check and its enemy alert and take 100 HP with each
                // of the three hitscan weapons, showing TextHeadShot, or TextStels in stealth.
                if (hit.transform.gameObject.tag == TagHead)
                {
						Instantiate(BloodPrefab, hit.point, Quaternion.identity);

						hit.transform.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.ObjectTolk = hit.transform.gameObject;
                     hit.transform.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.TolkNap.transform.position = hit.point;
                     hit.transform.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.TolkNap.transform.rotation = Quaternion.LookRotation(RayObject.transform.position - hit.transform.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.ObjectTolk.transform.position);
                     hit.transform.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.TolkNap.transform.SetParent(hit.transform.gameObject.transform);

                     if (TypeGun == 0)
                     {
						hit.transform.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.HP -= 100;
                     }

					if (TypeGun == 5)
					{
						hit.transform.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.HP -= 100;
					}

					if (TypeGun == 7) // 7 дробовик
					{
						hit.transform.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.HP -= 100;
					}


					if (Stels == 0)
					{
						TextHeadShot.gameObject.GetComponent<Animation>().clip = clipHeadShot;
						TextHeadShot.gameObject.GetComponent<Animation>().Play();
					}
					if (Stels == 1)
					{
						TextStels.gameObject.GetComponent<Animation>().clip = clipHeadShot;
						TextStels.gameObject.GetComponent<Animation>().Play();
					}
				}
			}
		}
	}

	// Функция прозвучим когда нажимают кнопку огня
	public void ShotFire()
    {
		// While time is paused (timeScale 0 after death), no weapon fires.
		if (Time.timeScale == 1)
		{
			if (TypeGun == 0) // Пистолет
			{

				// The fire animation sets the pistol's rate: a press while it plays is ignored.
				if (!AnimationPistol.isPlaying)
				{
					AnimationPistol.clip = AnimPistol;
					AnimationPistol.Play();
					MusFlashPist1.enabled = true;
					MusFlashPist2.enabled = true;
					AudioSourcePistol.clip = clipShootPistol;
					AudioSourcePistol.Play();
					
					// The sphere collider is turned off only for the raycast, so the ray can pass
					// it, and is turned back on right after.
					_SphereCollider.enabled = false;
					FireRayCast();
					_SphereCollider.enabled = true;
				}

			}
			// Shurikens are physics projectiles: each press spawns one at RayObject with no
			// rotation and pushes it along RayObject's forward with ForceShiriken.
			if (TypeGun == 1) // Сюрекен
			{

				AudioSourceShirik.clip = clipShirik;
				AudioSourceShirik.Play();

				GameObject shiriken = Instantiate(ShirikenPrefab, RayObject.transform.position, Quaternion.identity);
				shiriken.GetComponent<Rigidbody>().AddForce(RayObject.transform.forward * ForceShiriken);

			}
			// The katana only plays its swing and sound here; no raycast is cast for it.
			if (TypeGun == 2) // Катана
			{

				if (!AnimationCatana.isPlaying)
				{

					AudioSourceCatana.clip = clipCatana;
					AudioSourceCatana.Play();

					AnimationCatana.clip = animCatana;
					AnimationCatana.Play();
				}
			}
			// The M16 only arms automatic fire here; Update keeps shooting until ShotFireStop or
			// EnableGuns clears M16Fire.
			if (TypeGun == 5) // М16
			{
				M16Fire = 1;
			}
			if (TypeGun == 7) // 7 дробовик
			{
				// The shotgun casts one ray, and its fire animation gates the next shot the same
				// way the pistol's does.
				if (!AnimationDrob.isPlaying)
				{
					AudioSourceDrob.clip = clipDrob;
					AudioSourceDrob.Play();

					FireRayCast();
					AnimationDrob.clip = AnimDrob;
					AnimationDrob.Play();
				}
			}

			if (TypeGun == 3) // 3 Лук, факел
			{
				_Bow.FireBow();
			}

			if (TypeGun == 4) // 4 Дротики
			{
				AudioSourceShirik.clip = clipShirik;
				AudioSourceShirik.Play();

				GameObject dart = Instantiate(DartPrefab, RayObject.transform.position, Quaternion.identity);
				// Parenting the dart to RayObject, setting a local offset with identity rotation,
				// then unparenting leaves it at that offset with RayObject's orientation, so the
				// force along its own forward follows the aim.
				dart.transform.SetParent(RayObject.transform);
				dart.transform.localPosition = new Vector3(-0.003199905f, 0.002799988f, -0.4401993f);
				dart.transform.localRotation = Quaternion.identity;
				dart.transform.SetParent(null);

				dart.GetComponent<Rigidbody>().AddForce(dart.transform.forward * ForceShiriken);
			}
		}
		
	}

	//Функция для прыжка
	public void Jump()
	{
		// Only one jump is allowed per cooldown; Update clears _Jump after 2 seconds.
		if (Time.timeScale == 1)
		{
			if (_Jump == 0)
			{
				GetComponent<Rigidbody>().AddForce(Vector3.up * JumpForce);
				_Jump = 1;
			}
		}
	}

	// Функция для кнопки смены оружия, открывает доп информацию по оружиям
	public void VibOnOffGuns()
	{
		if (Time.timeScale == 1)
		{
			// off keeps the second check from closing the panel in the same call that opened it.
			int off = 0;
			if (ImageGuns.activeSelf == false) // Пусть активна при наьатии
			{
				ImageGuns.SetActive(true);
				off = 1;
			}
			if (off == 0 && ImageGuns.activeSelf == true) // Иначе заблокирована при нажатии
			{
				ImageGuns.SetActive(false);
			}
		}
	}

	// Функция смены оружия
	public void EnableGuns(int typeGun)
    {
		// Clearing M16Fire and tmM16 here stops automatic fire from carrying over to the new
		// weapon.
		AnimationM16.clip = null;
		AudioSourceM16.clip = null;

		AnimationPistol.clip = null;
		AudioSourcePistol.clip = null;
		_Bow.AnimationBow.clip = null;
		_Bow._AudioSource.clip = null;

		M16Fire = 0;
		tmM16 = 0;


		// Every weapon model is hidden, then only the chosen one is shown; types 1 and 4 show
		// none.
		Catana.SetActive(false);
		Gun.SetActive(false);
		M16.SetActive(false);
		Bow.SetActive(false);
		ShotGun.SetActive(false);

		// The sight is lowered here; pistol, M16 and shotgun raise it again if it was up on them.
		Camera.main.fieldOfView = 60;
		Aim = 0;
		Target.SetActive(false);

		if (typeGun == 0)
		{
			if (Gun.activeSelf == false)
			{
				Gun.SetActive(true); // Активируем пистолет
			}

			// The per-weapon flag restores the zoom (field of view 45, Target shown) that the
			// weapon had when it was last left.
			if (PistAim == 1)
			{
				Camera.main.fieldOfView = 45;
				Aim = 1;
				Target.SetActive(true);
			}
			if (PistAim == 0)
			{

				Camera.main.fieldOfView = 60;
				Aim = 0;
				Target.SetActive(false);

			}
		}

		if (typeGun == 1)
		{
			Target.SetActive(false);
		}

		if (typeGun == 2)
		{			
			Catana.SetActive(true); // Активируем катанашь
			Target.SetActive(false);
		}

		if (typeGun == 3)
		{
			Bow.SetActive(true); // Активируем лук
			Target.SetActive(false);
		}

		if (typeGun == 4)
		{
			Target.SetActive(false);
		}

		if (typeGun == 5)
		{
			M16.SetActive(true); // Активируем M16
			if (M16Aim == 1)
			{
				Camera.main.fieldOfView = 45;
				Aim = 1;
				Target.SetActive(true);
			}
			if (M16Aim == 0)
			{

				Camera.main.fieldOfView = 60;
				Aim = 0;
				Target.SetActive(false);

			}
		}
		
		// Type 6 shows the M16 model only, with the sight lowered.
		if (typeGun == 6)
		{
			M16.SetActive(true); // Активируем M16
		}

		if (typeGun == 7)
		{
			ShotGun.SetActive(true); // Активируем дробовик
			if (ShotGunAim == 1)
			{
				Camera.main.fieldOfView = 45;
				Aim = 1;
				Target.SetActive(true);
			}
			if (ShotGunAim == 0)
			{

				Camera.main.fieldOfView = 60;
				Aim = 0;
				Target.SetActive(false);

			}
		}

		TypeGun = typeGun;

		ImageGuns.SetActive(false); // Закрываем шкалу
	}

	void OnTriggerEnter(Collider other)
	{

		// Touching a trigger tagged "Death" kills at once; Update then runs the death sequence.
		if (other.gameObject.tag == "Death")
		{
			HP = 0;
		}

	}


	public void ClickDownRightJoysik()
	{
		// Presses are ignored while BlockJoy is nonzero, but release always clears the flag.
		if (BlockJoy == 0)
        {
			ClickJoyLeft = 1;
		}
		
	}

	public void ClickUpRightJoysik()
	{

		ClickJoyLeft = 0;
	}

	public void ButStels()
    {

		// Toggles stealth and its button sprite; off keeps the second check from undoing the first
		// within one call.
		int off = 0;
		if (Stels == 0) // Пусть активна при наьатии
		{
			StelsImage.sprite = spriteStels2;
			off = 1;
			Stels = 1;
		}
		if (off == 0 && Stels == 1) // Иначе заблокирована при нажатии
		{
			StelsImage.sprite = spriteStels1;
			Stels = 0;
		}
	}
	



	/// <summary>
	/// Toggles the sight only for the pistol, M16 and shotgun, each time waiting until that
	/// weapon's animation is idle; other weapons leave Aim unchanged. Raising the sight takes Aim
	/// from 0 to 1; lowering it takes Aim from 1 to 2, which the last check resets to 0.
	/// </summary>
	public void AimNavod()
	{
		if (Aim == 0)
		{
			if (TypeGun == 0) // Для пистолета если Aim 0 или через прицел недоступно
			{
				if (!AnimationPistol.isPlaying)
				{
					AnimationPistol.clip = AnimPostolAimOn;
					AnimationPistol.Play();
					Aim += 1;
					Camera.main.fieldOfView = 45;
					PistAim = 1;
					Target.SetActive(true);
				}
			}
			

			if (TypeGun == 5) // Для М 16 если Aim 0 или через прицел недоступно
			{
				if (!AnimationM16.isPlaying)
				{
					AnimationM16.clip = Anim16AnimOn;
					AnimationM16.Play();
					Aim += 1;
					Camera.main.fieldOfView = 45;
					M16Aim = 1;
					Target.SetActive(true);
				}
			}		

			if (TypeGun == 7) // Для Дробовика если Aim 0 или через прицел недоступно
			{
				// The shotgun's aim animation runs on AnimationDropParent, not AnimationDrob, so
				// aiming and firing are gated by different components.
				if (!AnimationDropParent.isPlaying)
				{
					AnimationDropParent.clip = AnimDrobAimOn;
					AnimationDropParent.Play();
					Aim += 1;
					Camera.main.fieldOfView = 45;
					ShotGunAim = 1;
					Target.SetActive(true);
				}
			}
		}
			
			
		// This block also runs right after Aim became 1 in the same call; it does nothing then
		// only because the aim-on animation that just started is still playing.
		if (Aim == 1)
		{
			if (TypeGun == 0) // Для пистолета если Aim 1
			{
				if (!AnimationPistol.isPlaying)
				{
					AnimationPistol.clip = AnimPostolAimOff;
					AnimationPistol.Play();
					Aim += 1;
					Camera.main.fieldOfView = 60;
					PistAim = 0;
					Target.SetActive(false);
				}
			}
		

			if (TypeGun == 5) // Для M16 если Aim 1
			{
				if (!AnimationM16.isPlaying)
				{
					AnimationM16.clip = Anim16AimOff;
					AnimationM16.Play();
					Aim += 1;
					Camera.main.fieldOfView = 60;
					M16Aim = 0;
					Target.SetActive(false);
				}
			}
		

			if (TypeGun == 7) // Для Дробовика если Aim 1
			{
				if (!AnimationDropParent.isPlaying)
				{
					AnimationDropParent.clip = AnimDrobAimOff;
					AnimationDropParent.Play();
					Aim += 1;
					Camera.main.fieldOfView = 60;
					ShotGunAim = 0;
					Target.SetActive(false);
				}
			}
		}

		// Lowering the pistol sight takes Aim from 1 to 2 above, and this sets it to 0.
		if (Aim > 1)
		{
			Aim = 0;
		}
	}


	
}
