/*
 * Drives the enemy that chases the player on the same half-unit grid. Each Update copies xplayer,
 * yplayer, init and enemy from the Movement component on the Player-tagged object. When init is
 * set, enemy is positive and work2 is true, it takes up to enemy steps toward the player. A step
 * closes the x or y gap, choosing at random when both differ; reaching the player's coordinates
 * calls win, whose gameOver flag shows the lost dialog. Hitting a box destroys it and spawns a
 * replacement.
 */
using System;
using UnityEngine;

public class move:MonoBehaviour
{
	bool Lost;
	bool enemyturn;
	double playerx, playery;
	/// <summary>
	/// Enemy grid position, starting at (0,19); it is public so that OpenGift can reset it.
	/// </summary>
	public int enex;
	public int eney;
	/// <summary>
	/// Steps still allowed this frame, copied from Movement.enemy.
	/// </summary>
	int enemys;
	bool playernotdead=true;
	public bool work2=true;
	bool gameOver;
	void Start()
	{
		enex = 0;
		eney = 19;
		enemyturn = false;
	}
	
	void Update()
	{
		// Reading stops once the player has been destroyed.
		if (playernotdead) {
						playerx = GameObject.FindGameObjectWithTag ("Player").GetComponent<Movement> ().xplayer;
						playery = GameObject.FindGameObjectWithTag ("Player").GetComponent<Movement> ().yplayer;
						enemyturn = GameObject.FindGameObjectWithTag ("Player").GetComponent<Movement> ().init;
						enemys = GameObject.FindGameObjectWithTag ("Player").GetComponent<Movement> ().enemy;
				}
		// Trace: with the enemy at (0,19), the player at (10,0) and enemys 2, x and y both differ,
		// so each of the two steps randomly does enex++ or eney--.
		if (enemyturn && enemys > 0 && work2) {

						while (enemys > 0) {
								if (enex > playerx) {
										if (eney > playery) {
												// Next(1,3) yields 1 or 2, a 50/50 pick between the
												// two axes.
												int no = new System.Random().Next(1,3);
												if(no==1){
													transform.Translate (0, -0.5f, 0);
													eney--;
												}
												else{
													transform.Translate (-0.5f, 0f, 0);
													enex--;
												}
										} else if (eney < playery) {
												int no = new System.Random().Next(1,3);
												if(no==1){
													transform.Translate (0, 0.5f, 0);
													eney++;
												}
												else{
													transform.Translate (-0.5f, 0f, 0);
													enex--;
												}
										} else {
												transform.Translate (-0.5f, 0, 0);
												enex--;
										}
								} else if (enex < playerx) {
										if (eney > playery) {
												int no = new System.Random().Next(1,3);
												if(no==1){
													transform.Translate (0, -0.5f, 0);
													eney--;
												}
												else{
													transform.Translate (0.5f, 0f, 0);
													enex++;
												}
										} else if (eney < playery) {
												int no = new System.Random().Next(1,3);
												if(no==1){
													transform.Translate (0, 0.5f, 0);
													eney++;
												}
												else{
													transform.Translate (0.5f, 0f, 0);
													enex++;
												}
										} else {
												transform.Translate (0.5f, 0, 0);
												enex++;
										}
								}

								else if (eney > playery) {
										transform.Translate (0, -0.5f, 0);
										eney--;
								} else if (eney < playery) {
										transform.Translate (0, 0.5f, 0);
										eney++;
								} else {
										win ();
										Lost = true;
								}
								if (Lost) {
										break;
								}
								enemys--;
						}
				}
	}
	void win()
	{
		gameOver = true;
		work2=false;
	}
	void OnGUI()
	{
		if (gameOver) {
			GUI.Box(new Rect(350,350,300,300),"unfortunately you`ve lost .");
			work2=false;
			if(GUI.Button(new Rect(440,450,120,40),"Try Again .")){
				Application.LoadLevel("Scene1");
				work2 = true;
			}
			else if(GUI.Button(new Rect(440,550,120,40),"Exit .")){
				Application.Quit();
				work2=true;
			}
		}
	}

	void OnCollisionEnter(Collision col)
	{
		// The player is matched by object name; destroying it also stops the per-frame reads.
		if (col.collider.name=="player 1") {
			Destroy (col.gameObject);
			playernotdead=false;
			gameOver=true;
			GameObject.FindGameObjectWithTag("Player").GetComponent<Movement>().aEnd=true;
			work2=false;
		}
		else if (col.collider.tag=="Box")
		{
			Destroy (col.gameObject);
			double dx1,dx2;
			GameObject b=Instantiate(GameObject.FindGameObjectWithTag("Box")) as GameObject;
			// The respawned box uses -4 to 4 on both axes with the same offsets as Start; for
			// example, 0,0 gives (0.32,-0.32).
			dx1=new System.Random().Next(-4, 5);
			dx2=new System.Random().Next(-4, 5);
			if(dx1<0)
				dx1=dx1-0.175;
			else
				dx1=dx1+0.32;
			dx2=dx2-0.32;
			b.transform.localPosition=new Vector3((float)dx1,(float)dx2,0);
			
			b.GetComponent<SpriteRenderer> ().enabled = true;
			System.Threading.Thread.Sleep(300);

		}
	}
}
