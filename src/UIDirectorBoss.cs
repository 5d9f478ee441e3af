/*
 * Each frame, this script redraws a boss-fight HUD from values on two scene components: the
 * player's HP as ten gauge segments, the boss's HP as twenty segments, and a jump and a shoot
 * gauge whose sprite depends on a count and on the player's role flag. Start looks up every UI
 * object and both components by scene name once. Update then paints every HP segment as filled and
 * overwrites the empty ones, so the HP bars carry no state between frames. Imageswap trades the
 * screen positions of the jump and shoot gauges and may be called any time after Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIDirectorBoss : MonoBehaviour {
 /// <summary>
 /// Image objects whose sprite Update picks from jumpCount and shootCount, and whose positions
 /// Imageswap exchanges.
 /// </summary>
 private GameObject jumpgauge;
 private GameObject shootgauge;

 /// <summary>
 /// Player HP segments in display order: segment 1 takes the L-suffixed sprite, segment 10 the R
 /// one, and the rest the M one.
 /// </summary>
 private GameObject hpGauge_1;
 private GameObject hpGauge_2;
 private GameObject hpGauge_3;
 private GameObject hpGauge_4;
 private GameObject hpGauge_5;
 private GameObject hpGauge_6;
 private GameObject hpGauge_7;
 private GameObject hpGauge_8;
 private GameObject hpGauge_9;
 private GameObject hpGauge_10;

 /// <summary>
 /// Boss HP segments, laid out like the player's but twenty long, so one segment stands for one
 /// point of bossHP.
 /// </summary>
 private GameObject bossGauge_1;
 private GameObject bossGauge_2;
 private GameObject bossGauge_3;
 private GameObject bossGauge_4;
 private GameObject bossGauge_5;
 private GameObject bossGauge_6;
 private GameObject bossGauge_7;
 private GameObject bossGauge_8;
 private GameObject bossGauge_9;
 private GameObject bossGauge_10;
 private GameObject bossGauge_11;
 private GameObject bossGauge_12;
 private GameObject bossGauge_13;
 private GameObject bossGauge_14;
 private GameObject bossGauge_15;
 private GameObject bossGauge_16;
 private GameObject bossGauge_17;
 private GameObject bossGauge_18;
 private GameObject bossGauge_19;
 private GameObject bossGauge_20;

 /// <summary>
 /// PlayerController supplies hp, jumpCount, shootCount and playerRole, and BossHit supplies
 /// bossHP; Update reads both every frame.
 /// </summary>
 private PlayerController playercontroller;
 private BossHit bosshit;

 /// <summary>
 /// GameObject.Find only returns active objects with an exact name match. Every gauge, Player and
 /// Boss must therefore exist and be active when Start runs. Otherwise the Player or Boss lookup
 /// throws here, and a missing gauge leaves a null field that throws on the first Update.
 /// </summary>
 void Start () {
  this.jumpgauge = GameObject.Find ("jumpgauge");
  this.shootgauge = GameObject.Find ("shootgauge");

  this.hpGauge_1 = GameObject.Find ("hpGauge_1");
  this.hpGauge_2 = GameObject.Find ("hpGauge_2");
  this.hpGauge_3 = GameObject.Find ("hpGauge_3");
  this.hpGauge_4 = GameObject.Find ("hpGauge_4");
  this.hpGauge_5 = GameObject.Find ("hpGauge_5");
  this.hpGauge_6 = GameObject.Find ("hpGauge_6");
  this.hpGauge_7 = GameObject.Find ("hpGauge_7");
  this.hpGauge_8 = GameObject.Find ("hpGauge_8");
  this.hpGauge_9 = GameObject.Find ("hpGauge_9");
  this.hpGauge_10 = GameObject.Find ("hpGauge_10");

  this.bossGauge_1 = GameObject.Find ("bossGauge_1");
  this.bossGauge_2 = GameObject.Find ("bossGauge_2");
  this.bossGauge_3 = GameObject.Find ("bossGauge_3");
  this.bossGauge_4 = GameObject.Find ("bossGauge_4");
  this.bossGauge_5 = GameObject.Find ("bossGauge_5");
  this.bossGauge_6 = GameObject.Find ("bossGauge_6");
  this.bossGauge_7 = GameObject.Find ("bossGauge_7");
  this.bossGauge_8 = GameObject.Find ("bossGauge_8");
  this.bossGauge_9 = GameObject.Find ("bossGauge_9");
  this.bossGauge_10 = GameObject.Find ("bossGauge_10");
  this.bossGauge_11 = GameObject.Find ("bossGauge_11");
  this.bossGauge_12 = GameObject.Find ("bossGauge_12");
  this.bossGauge_13 = GameObject.Find ("bossGauge_13");
  this.bossGauge_14 = GameObject.Find ("bossGauge_14");
  this.bossGauge_15 = GameObject.Find ("bossGauge_15");
  this.bossGauge_16 = GameObject.Find ("bossGauge_16");
  this.bossGauge_17 = GameObject.Find ("bossGauge_17");
  this.bossGauge_18 = GameObject.Find ("bossGauge_18");
  this.bossGauge_19 = GameObject.Find ("bossGauge_19");
  this.bossGauge_20 = GameObject.Find ("bossGauge_20");

  // GetComponent is chained directly onto Find, so the scene object must be named exactly "Player"
  // and carry a PlayerController.
  this.playercontroller = GameObject.Find ("Player").GetComponent<PlayerController> ();
  this.bosshit = GameObject.Find ("Boss").GetComponent<BossHit> ();
 }

 /// <summary>
 /// Each sprite is fetched by name from a Resources folder every frame. A missing asset yields null
 /// through the as-cast, which clears that Image's sprite instead of throwing.
 /// </summary>
 void Update () {
  // Paint all ten player segments as filled before the switch below empties some of them. Without
  // this reset, segments emptied in an earlier frame would stay empty after hp rises.
  hpGauge_1.GetComponent<Image> ().sprite = Resources.Load ("HP_JokGB_L", typeof (Sprite)) as Sprite;
  hpGauge_2.GetComponent<Image> ().sprite = Resources.Load ("HP_JokGB_M", typeof (Sprite)) as Sprite;
  hpGauge_3.GetComponent<Image> ().sprite = Resources.Load ("HP_JokGB_M", typeof (Sprite)) as Sprite;
  hpGauge_4.GetComponent<Image> ().sprite = Resources.Load ("HP_JokGB_M", typeof (Sprite)) as Sprite;
  hpGauge_5.GetComponent<Image> ().sprite = Resources.Load ("HP_JokGB_M", typeof (Sprite)) as Sprite;
  hpGauge_6.GetComponent<Image> ().sprite = Resources.Load ("HP_JokGB_M", typeof (Sprite)) as Sprite;
  hpGauge_7.GetComponent<Image> ().sprite = Resources.Load ("HP_JokGB_M", typeof (Sprite)) as Sprite;
  hpGauge_8.GetComponent<Image> ().sprite = Resources.Load ("HP_JokGB_M", typeof (Sprite)) as Sprite;
  hpGauge_9.GetComponent<Image> ().sprite = Resources.Load ("HP_JokGB_M", typeof (Sprite)) as Sprite;
  hpGauge_10.GetComponent<Image> ().sprite = Resources.Load ("HP_JokGB_R", typeof (Sprite)) as Sprite;

  // Case k empties segments k+1 through 10 by chaining goto case down to case 9. For hp = 7, case
  // 7 empties segment 8, jumps to 8 for segment 9, then to 9 for segment 10 and breaks, leaving
  // segments 1–7 filled. hp = 0 empties all ten. Any hp outside 0–9, including negatives and 10 or
  // more, hits default, so all ten stay filled.
  switch (playercontroller.hp) {
   case 0:
    // Segment 1 is emptied only at hp 0, using the left-edge frame sprite to match its L-suffixed
    // filled sprite.
    hpGauge_1.GetComponent<Image> ().sprite = Resources.Load ("HP_Frame_L", typeof (Sprite)) as Sprite;
    goto case 1;
   case 1:
    hpGauge_2.GetComponent<Image> ().sprite = Resources.Load ("HP_Frame_M", typeof (Sprite)) as Sprite;
    goto case 2;
   case 2:
    hpGauge_3.GetComponent<Image> ().sprite = Resources.Load ("HP_Frame_M", typeof (Sprite)) as Sprite;
    goto case 3;
   case 3:
    hpGauge_4.GetComponent<Image> ().sprite = Resources.Load ("HP_Frame_M", typeof (Sprite)) as Sprite;
    goto case 4;
   case 4:
    hpGauge_5.GetComponent<Image> ().sprite = Resources.Load ("HP_Frame_M", typeof (Sprite)) as Sprite;
    goto case 5;
   case 5:
    hpGauge_6.GetComponent<Image> ().sprite = Resources.Load ("HP_Frame_M", typeof (Sprite)) as Sprite;
    goto case 6;
   case 6:
    hpGauge_7.GetComponent<Image> ().sprite = Resources.Load ("HP_Frame_M", typeof (Sprite)) as Sprite;
    goto case 7;
   case 7:
    hpGauge_8.GetComponent<Image> ().sprite = Resources.Load ("HP_Frame_M", typeof (Sprite)) as Sprite;
    goto case 8;
   case 8:
    hpGauge_9.GetComponent<Image> ().sprite = Resources.Load ("HP_Frame_M", typeof (Sprite)) as Sprite;
    goto case 9;
   case 9:
    // The last segment uses the right-edge frame sprite, and this is the only case that ends with
    // break rather than a goto.
    hpGauge_10.GetComponent<Image> ().sprite = Resources.Load ("HP_Frame_R", typeof (Sprite)) as Sprite;
    break;
   default:
    break;
  }

  // Same reset as the player bar, for all twenty boss segments, so a rising bossHP refills
  // segments on the next frame.
  bossGauge_1.GetComponent<Image> ().sprite = Resources.Load ("HP_MS_L", typeof (Sprite)) as Sprite;
  bossGauge_2.GetComponent<Image> ().sprite = Resources.Load ("HP_MS_M", typeof (Sprite)) as Sprite;
  bossGauge_3.GetComponent<Image> ().sprite = Resources.Load ("HP_MS_M", typeof (Sprite)) as Sprite;
  bossGauge_4.GetComponent<Image> ().sprite = Resources.Load ("HP_MS_M", typeof (Sprite)) as Sprite;
  bossGauge_5.GetComponent<Image> ().sprite = Resources.Load ("HP_MS_M", typeof (Sprite)) as Sprite;
  bossGauge_6.GetComponent<Image> ().sprite = Resources.Load ("HP_MS_M", typeof (Sprite)) as Sprite;
  bossGauge_7.GetComponent<Image> ().sprite = Resources.Load ("HP_MS_M", typeof (Sprite)) as Sprite;
  bossGauge_8.GetComponent<Image> ().sprite = Resources.Load ("HP_MS_M", typeof (Sprite)) as Sprite;
  bossGauge_9.GetComponent<Image> ().sprite = Resources.Load ("HP_MS_M", typeof (Sprite)) as Sprite;
  bossGauge_10.GetComponent<Image> ().sprite = Resources.Load ("HP_MS_M", typeof (Sprite)) as Sprite;
  bossGauge_11.GetComponent<Image> ().sprite = Resources.Load ("HP_MS_M", typeof (Sprite)) as Sprite;
  bossGauge_12.GetComponent<Image> ().sprite = Resources.Load ("HP_MS_M", typeof (Sprite)) as Sprite;
  bossGauge_13.GetComponent<Image> ().sprite = Resources.Load ("HP_MS_M", typeof (Sprite)) as Sprite;
  bossGauge_14.GetComponent<Image> ().sprite = Resources.Load ("HP_MS_M", typeof (Sprite)) as Sprite;
  bossGauge_15.GetComponent<Image> ().sprite = Resources.Load ("HP_MS_M", typeof (Sprite)) as Sprite;
  bossGauge_16.GetComponent<Image> ().sprite = Resources.Load ("HP_MS_M", typeof (Sprite)) as Sprite;
  bossGauge_17.GetComponent<Image> ().sprite = Resources.Load ("HP_MS_M", typeof (Sprite)) as Sprite;
  bossGauge_18.GetComponent<Image> ().sprite = Resources.Load ("HP_MS_M", typeof (Sprite)) as Sprite;
  bossGauge_19.GetComponent<Image> ().sprite = Resources.Load ("HP_MS_M", typeof (Sprite)) as Sprite;
  bossGauge_20.GetComponent<Image> ().sprite = Resources.Load ("HP_MS_R", typeof (Sprite)) as Sprite;

  // Works like the player switch but spans cases 0–19. For bossHP = 12, case 12 empties segment 13
  // and the goto chain continues through case 19, emptying 13–20 and keeping 1–12 filled. bossHP
  // below 0 or at 20 and above falls to default and shows the whole bar filled.
  switch (bosshit.bossHP) {
   case 0:
    bossGauge_1.GetComponent<Image> ().sprite = Resources.Load ("HP_Frame_L", typeof (Sprite)) as Sprite;
    goto case 1;
   case 1:
    bossGauge_2.GetComponent<Image> ().sprite = Resources.Load ("HP_Frame_M", typeof (Sprite)) as Sprite;
    goto case 2;
   case 2:
    bossGauge_3.GetComponent<Image> ().sprite = Resources.Load ("HP_Frame_M", typeof (Sprite)) as Sprite;
    goto case 3;
   case 3:
    bossGauge_4.GetComponent<Image> ().sprite = Resources.Load ("HP_Frame_M", typeof (Sprite)) as Sprite;
    goto case 4;
   case 4:
    bossGauge_5.GetComponent<Image> ().sprite = Resources.Load ("HP_Frame_M", typeof (Sprite)) as Sprite;
    goto case 5;
   case 5:
    bossGauge_6.GetComponent<Image> ().sprite = Resources.Load ("HP_Frame_M", typeof (Sprite)) as Sprite;
    goto case 6;
   case 6:
    bossGauge_7.GetComponent<Image> ().sprite = Resources.Load ("HP_Frame_M", typeof (Sprite)) as Sprite;
    goto case 7;
   case 7:
    bossGauge_8.GetComponent<Image> ().sprite = Resources.Load ("HP_Frame_M", typeof (Sprite)) as Sprite;
    goto case 8;
   case 8:
    bossGauge_9.GetComponent<Image> ().sprite = Resources.Load ("HP_Frame_M", typeof (Sprite)) as Sprite;
    goto case 9;
   case 9:
    bossGauge_10.GetComponent<Image> ().sprite = Resources.Load ("HP_Frame_M", typeof (Sprite)) as Sprite;
    goto case 10;
   case 10:
    bossGauge_11.GetComponent<Image> ().sprite = Resources.Load ("HP_Frame_M", typeof (Sprite)) as Sprite;
    goto case 11;
   case 11:
    bossGauge_12.GetComponent<Image> ().sprite = Resources.Load ("HP_Frame_M", typeof (Sprite)) as Sprite;
    goto case 12;
   case 12:
    bossGauge_13.GetComponent<Image> ().sprite = Resources.Load ("HP_Frame_M", typeof (Sprite)) as Sprite;
    goto case 13;
   case 13:
    bossGauge_14.GetComponent<Image> ().sprite = Resources.Load ("HP_Frame_M", typeof (Sprite)) as Sprite;
    goto case 14;
   case 14:
    bossGauge_15.GetComponent<Image> ().sprite = Resources.Load ("HP_Frame_M", typeof (Sprite)) as Sprite;
    goto case 15;
   case 15:
    bossGauge_16.GetComponent<Image> ().sprite = Resources.Load ("HP_Frame_M", typeof (Sprite)) as Sprite;
    goto case 16;
   case 16:
    bossGauge_17.GetComponent<Image> ().sprite = Resources.Load ("HP_Frame_M", typeof (Sprite)) as Sprite;
    goto case 17;
   case 17:
    bossGauge_18.GetComponent<Image> ().sprite = Resources.Load ("HP_Frame_M", typeof (Sprite)) as Sprite;
    goto case 18;
   case 18:
    bossGauge_19.GetComponent<Image> ().sprite = Resources.Load ("HP_Frame_M", typeof (Sprite)) as Sprite;
    goto case 19;
   case 19:
    // Segment 20 is emptied in every case from 0 to 19, since each chain ends here.
    bossGauge_20.GetComponent<Image> ().sprite = Resources.Load ("HP_Frame_R", typeof (Sprite)) as Sprite;
    break;
   default:
    break;
  }

  // The jump sprite is chosen from jumpCount 1–5, with "jumpgauge1-N" when playerRole is true and
  // "jumpgauge2-N" when false. The jump gauge is not reset first, so any other count, such as 0,
  // leaves whatever sprite was last assigned, or the scene's initial sprite if none was.
  if (playercontroller.jumpCount == 5) {
   if (playercontroller.playerRole) {
    jumpgauge.GetComponent<Image> ().sprite = Resources.Load ("jumpgauge1-5", typeof (Sprite)) as Sprite;
   } else {
    jumpgauge.GetComponent<Image> ().sprite = Resources.Load ("jumpgauge2-5", typeof (Sprite)) as Sprite;
   }
  } else if (playercontroller.jumpCount == 4) {
   if (playercontroller.playerRole) {
    jumpgauge.GetComponent<Image> ().sprite = Resources.Load ("jumpgauge1-4", typeof (Sprite)) as Sprite;
   } else {
    jumpgauge.GetComponent<Image> ().sprite = Resources.Load ("jumpgauge2-4", typeof (Sprite)) as Sprite;
   }
  } else if (playercontroller.jumpCount == 3) {
   if (playercontroller.playerRole) {
    jumpgauge.GetComponent<Image> ().sprite = Resources.Load ("jumpgauge1-3", typeof (Sprite)) as Sprite;
   } else {
    jumpgauge.GetComponent<Image> ().sprite = Resources.Load ("jumpgauge2-3", typeof (Sprite)) as Sprite;
   }
  } else if (playercontroller.jumpCount == 2) {
   if (playercontroller.playerRole) {
    jumpgauge.GetComponent<Image> ().sprite = Resources.Load ("jumpgauge1-2", typeof (Sprite)) as Sprite;
   } else {
    jumpgauge.GetComponent<Image> ().sprite = Resources.Load ("jumpgauge2-2", typeof (Sprite)) as Sprite;
   }
  } else if (playercontroller.jumpCount == 1) {
   if (playercontroller.playerRole) {
    jumpgauge.GetComponent<Image> ().sprite = Resources.Load ("jumpgauge1-1", typeof (Sprite)) as Sprite;
   } else {
    jumpgauge.GetComponent<Image> ().sprite = Resources.Load ("jumpgauge2-1", typeof (Sprite)) as Sprite;
   }
  }

  // The shoot sprite covers shootCount 1–7, and its role mapping is the reverse of the jump
  // gauge's. When playerRole is true it loads "shootgauge2-N", and when false "shootgauge1-N". For
  // example, shootCount 4 with playerRole true loads "shootgauge2-4". Counts outside 1–7 keep the
  // previous sprite.
  if (playercontroller.shootCount == 7) {
   if (playercontroller.playerRole) {
    shootgauge.GetComponent<Image> ().sprite = Resources.Load ("shootgauge2-7", typeof (Sprite)) as Sprite;
   } else {
    shootgauge.GetComponent<Image> ().sprite = Resources.Load ("shootgauge1-7", typeof (Sprite)) as Sprite;
   }
  } else if (playercontroller.shootCount == 6) {
   if (playercontroller.playerRole) {
    shootgauge.GetComponent<Image> ().sprite = Resources.Load ("shootgauge2-6", typeof (Sprite)) as Sprite;
   } else {
    shootgauge.GetComponent<Image> ().sprite = Resources.Load ("shootgauge1-6", typeof (Sprite)) as Sprite;
   }
  } else if (playercontroller.shootCount == 5) {
   if (playercontroller.playerRole) {
    shootgauge.GetComponent<Image> ().sprite = Resources.Load ("shootgauge2-5", typeof (Sprite)) as Sprite;
   } else {
    shootgauge.GetComponent<Image> ().sprite = Resources.Load ("shootgauge1-5", typeof (Sprite)) as Sprite;
   }
  } else if (playercontroller.shootCount == 4) {
   if (playercontroller.playerRole) {
    shootgauge.GetComponent<Image> ().sprite = Resources.Load ("shootgauge2-4", typeof (Sprite)) as Sprite;
   } else {
    shootgauge.GetComponent<Image> ().sprite = Resources.Load ("shootgauge1-4", typeof (Sprite)) as Sprite;
   }
  } else if (playercontroller.shootCount == 3) {
   if (playercontroller.playerRole) {
    shootgauge.GetComponent<Image> ().sprite = Resources.Load ("shootgauge2-3", typeof (Sprite)) as Sprite;
   } else {
    shootgauge.GetComponent<Image> ().sprite = Resources.Load ("shootgauge1-3", typeof (Sprite)) as Sprite;
   }
  } else if (playercontroller.shootCount == 2) {
   if (playercontroller.playerRole) {
    shootgauge.GetComponent<Image> ().sprite = Resources.Load ("shootgauge2-2", typeof (Sprite)) as Sprite;
   } else {
    shootgauge.GetComponent<Image> ().sprite = Resources.Load ("shootgauge1-2", typeof (Sprite)) as Sprite;
   }
  } else if (playercontroller.shootCount == 1) {
   if (playercontroller.playerRole) {
    shootgauge.GetComponent<Image> ().sprite = Resources.Load ("shootgauge2-1", typeof (Sprite)) as Sprite;
   } else {
    shootgauge.GetComponent<Image> ().sprite = Resources.Load ("shootgauge1-1", typeof (Sprite)) as Sprite;
   }
  }
 }

 /// <summary>
 /// Exchanges the world positions of the two gauge objects through a temporary. Calling it twice
 /// restores the original layout. Update only changes sprites, never positions, so a swap persists
 /// until the next call.
 /// </summary>
 public void Imageswap () {
  // Vector3 is a struct, so jump holds a copy of the old position and is unaffected when the next
  // line moves jumpgauge.
  Vector3 jump = jumpgauge.transform.position;
  jumpgauge.transform.position = shootgauge.transform.position;
  shootgauge.transform.position = jump;

 }
}
