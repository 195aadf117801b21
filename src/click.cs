/*
 * Runs one stacking round: drakobject swings left and right, each tap drops a copy of the current
 * floor (or the roof on the final tap), and the camera rises as each piece settles. The level
 * comes from clickmenu.activeScene. The static score, aktX and lastX are shared with floorPos
 * instances, which report piece positions and raise floorPos.fail. Each landing earns points by
 * how far it sits from the piece below, ending in a win screen with up to three markers or a fail
 * screen.
 */
using System;
using UnityEngine.Serialization;
using UnityEngine;
using System.Runtime.CompilerServices;
[Serializable]
public class click : MonoBehaviour
{
	public int height;
	public int level;
	public float drak;
	public float plus;
	public float posun;
	public int fall;
	/// <summary>
	/// Count of pieces dropped this round, static so floorPos can read it; Start, restart and menu
	/// reset it because statics survive scene loads.
	/// </summary>
	[NonSerialized]
	public static int score;
	[NonSerialized]
	public static float aktX;
	[NonSerialized]
	public static float lastX;
	public GameObject pts1;
	public GameObject pts2;
	public GameObject sts1;
	public GameObject sts2;
	public GameObject patro1;
	public GameObject patro2;
	public GameObject strecha1;
	public GameObject strecha2;
	public GameObject bg1;
	public GameObject bg2;
	public GameObject drakobject;
	public GameObject pause;
	public GameObject restart;
	public GameObject menu;
	public GameObject kamera;
	public int pauseposition;
	public int pausefix;
	public GameObject failed;
	public GameObject win;
	public GameObject pauseButton;
	/// <summary>
	/// While positive, Update places the camera at godown/100 and lowers it by one each frame.
	/// </summary>
	public float godown;
	public int points;
	public int pointsPlus;
	public int waitForWin;
	public GameObject L;
	public GameObject C;
	public GameObject R;
	public GameObject patro;
	public GameObject strecha;
	public GameObject patroToSpawn;
	public GameObject strechaToSpawn;
	public GameObject bg;
	public click()
	{
		this.height = 2;
		this.level = 1;
		this.drak = 0.1f;
		this.plus = 0.1f;
		this.fall = 1;
	}

	public virtual void Start()
	{
		score = 0;
		this.level = clickmenu.activeScene;
		// One floor per level plus the roof: level 1 gives height 2, so one floor and then the
		// roof.
		this.height = this.level + 1;
		this.patro = this.patro1;
		this.strecha = this.strecha1;
		this.patroToSpawn = this.pts1;
		this.strechaToSpawn = this.sts1;
		this.bg = this.bg1;
		// Levels 4 and up swap in the second set of floor, roof and background objects.
		if (this.level > 3)
		{
			this.patro = this.patro2;
			this.strecha = this.strecha2;
			this.patroToSpawn = this.pts2;
			this.strechaToSpawn = this.sts2;
			this.bg = this.bg2;
		}
		this.bg.SetActive(true);
		this.patro.SetActive(true);
	}

	public virtual void Update()
	{
		// Cleared every frame, so a click that closes the pause menu blocks a drop only in that
		// frame.
		this.pausefix = 0;
		this.drak = this.drak + this.plus;
		this.drakobject.transform.position = new Vector3(this.drak, this.posun / 100, -1);
		// fall 0 means a piece is settling: posun grows by one per frame, and after 110 frames
		// (1.1 units of camera rise) the landing is scored and taps are allowed again.
		if (this.fall == 0)
		{
			this.posun = this.posun + 1f;
			if (score < this.height - 1)
			{
				this.kamera.transform.position = new Vector3(0, this.posun / 100, -10);
			}
			else
			{
				this.godown = this.godown - 1;
			}
			if (this.posun % 110f == 0f)
			{
				// Points are 1100 minus 1000 times the x gap to the piece below: a gap of 0.3
				// gives 800, and gaps over 1.1 give negative points.
				this.pointsPlus = (int) ((aktX > lastX) ? 1100f - ((aktX - lastX) * 1000) : 1100f - ((lastX - aktX) * 1000));
				this.points = this.points + this.pointsPlus;
				this.fall = 1;
				if (score < this.height - 1)
				{
					this.patro.SetActive(true);
				}
				if (score == this.height - 1)
				{
					this.patro.SetActive(false);
					this.strecha.SetActive(true);
				}
				// The roof settling starts a 100-frame countdown before the win check.
				if (score == this.height && floorPos.fail == 0)
				{
					this.waitForWin = 100;
				}
			}
		}
		// score > 0 ignores the flag before anything is dropped; pauseposition 1 then blocks
		// further drops while godown pans the camera down.
		if (floorPos.fail == 1 && score > 0)
		{
			this.failed.SetActive(true);
			this.pauseButton.SetActive(false);
			this.godown = this.posun;
			this.pauseposition = 1;
		}
		// Fires in only one frame because waitForWin is decremented right after this check. With
		// height 3, points above 1500, 2400 and 2700 light L, C and R.
		if (score == this.height && floorPos.fail == 0 && this.waitForWin == 1)
		{
			this.win.SetActive(true);
			this.pauseButton.SetActive(false);
			if (this.points > this.height * 500)
			{
				this.L.SetActive(true);
			}
			if (this.points > this.height * 800)
			{
				this.C.SetActive(true);
			}
			if (this.points > this.height * 900)
			{
				this.R.SetActive(true);
			}
			this.godown = this.posun - 220;
			print("final score: " + this.points);
			PlayerPrefs.SetInt("level" + this.level, 1);
		}
		if (this.waitForWin > 0)
		{
			this.waitForWin--;
		}
		if (this.godown > 0)
		{
			this.kamera.transform.position = new Vector3(0, this.godown / 100, -10);
			this.godown = this.godown - 1;
		}
		// Beyond ±2 the step reverses and the object turns to face the new direction.
		if (this.drak > 2 || this.drak < -2)
		{
			this.plus = -1 * this.plus;
			this.drakobject.transform.Rotate(new Vector3(0, 180, 0));
		}
		RaycastHit2D hit = default(RaycastHit2D);
		if (Input.GetMouseButtonDown(0))
		{
			hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
			if (null != hit.collider)
			{
				if (hit.transform.gameObject.tag == "pause")
				{
					if (this.pauseposition == 0)
					{
						this.pause.SetActive(true);
						this.restart.SetActive(true);
						this.menu.SetActive(true);
						this.pauseposition = 1;
					}
					else
					{
						this.pause.SetActive(false);
						this.restart.SetActive(false);
						this.menu.SetActive(false);
						this.pauseposition = 0;
						this.pausefix = 1;
					}
				}
				if (hit.transform.gameObject.tag == "restart")
				{
					// Statics persist across LoadLevel, so score and fail are cleared before the
					// game scene reloads.
					score = 0;
					floorPos.fail = 0;
					this.failed.SetActive(false);
					this.pauseButton.SetActive(true);
					this.pauseposition = 0;
					Application.LoadLevel(1);
				}
				if (hit.transform.gameObject.tag == "menu")
				{
					score = 0;
					floorPos.fail = 0;
					Application.LoadLevel(0);
				}
			}
			// A tap drops a piece only if pieces remain, the last one has settled, the game is not
			// paused and this click did not close the pause menu.
			if (score < this.height && this.fall == 1 && this.pauseposition == 0 && this.pausefix == 0)
			{
				score++;
				this.fall = 0;
				// Taps 1 to height-1 drop floors; the tap that brings score to height drops the
				// roof.
				if (score != this.height)
				{
					Instantiate(this.patroToSpawn, this.patro.transform.position, this.patro.transform.rotation);
					this.patro.SetActive(false);
				}
				else
				{
					Instantiate(this.strechaToSpawn, this.strecha.transform.position, this.strecha.transform.rotation);
					this.strecha.SetActive(false);
				}
			}
		}
	}
}
