/*
 * Holds per-level tuning tables as public fields and has no behavior of its own. Unity does not
 * serialize jagged or multidimensional arrays, so every table except levelToLoad always uses the
 * values written here rather than Inspector edits. enemyHealth, enemyFireRate, levelPath and
 * _EnemyPath each have 20 rows with matching lengths: 2 for levels 1 to 8, 3 for levels 9 to 18, 4
 * for level 19 and 5 for level 20. levelTimer and extraTime are 3 by 20 grids with one column per
 * level.
 */
using UnityEngine;


public class TrollyManagement : MonoBehaviour {


	/// <summary>
	/// Three rows of one offset each. Rows 1 and 2 share a y of 1.62, while row 0 uses 1.7.
	/// </summary>
	public Vector3[][] arrowDistance = new Vector3[][]{ new Vector3[1]{  new Vector3(0, 1.7f, -0.6f) },
														new Vector3[1]{  new Vector3(0, 1.62f, -0.6f) },
														new Vector3[1]{  new Vector3(0, 1.62f, -0.6f) } };
														

	/// <summary>
	/// Index i holds i + 1, mapping 0 to 19 onto 1 to 20. As a plain int array this one is
	/// serialized, so a saved Inspector value replaces the initializer.
	/// </summary>
	public  int[] levelToLoad = new int[20]{1,2,3,4,5,6,7,8,9,10,11,12,13,14,15,16,17,18,19,20};
	/// <summary>
	/// The first element of each row is the level number and the rest are that level's values. Row
	/// 9 is {10, 0.5, 0.6}: level 10 followed by two values, rising to 1 for every value at level
	/// 20.
	/// </summary>
	public float[][] enemyHealth = new float[][]{new float[2]{1,0.2f}, 
                                        new float[2]{2,0.3f}, 
									   new float[2]{3,0.3f}, 
									   new float[2]{4,0.3f}, 
									   new float[2]{5,0.3f}, 
									   new float[2]{6,0.4f},
                                       new float[2]{7,0.4f},
                                       new float[2]{8,0.4f},
                                       new float[3]{9,0.4f, 0.5f},
                                       new float[3]{10,0.5f, 0.6f},
                                       new float[3]{11,0.5f,0.6f},
                                       new float[3]{12,0.6f,0.6f},
                                       new float[3]{13,0.6f,0.6f},
                                       new float[3]{14,0.7f,0.7f},
                                       new float[3]{15,0.7f,0.7f},
                                       new float[3]{16,0.8f,0.8f},
                                       new float[3]{17,0.8f,0.8f},
                                       new float[3]{18,0.9f,0.9f},
                                       new float[4]{19,0.9f,0.9f,0.9f},
                                        new float[5]{20,1,1,1,1}};


	/// <summary>
	/// Same layout as enemyHealth, with values falling from 5 toward 1 as levels rise. Level 20's
	/// row is {20, 2, 2, 1, 1}.
	/// </summary>
	public float[][]  enemyFireRate = new float[][]{new float[2]{1,5}, 
                                         new float[2]{2,5}, 
									   new float[2]{3,5}, 
									   new float[2]{4,5}, 
									   new float[2]{5,4}, 
									   new float[2]{6,4},
                                         new float[2]{7,4},
                                         new float[2]{8,4},
                                         new float[3]{9,4,4},
                                         new float[3]{10,4,4},
                                         new float[3]{11,4,4},
                                         new float[3]{12,4,4},
                                         new float[3]{13,4,4},
                                         new float[3]{14,4,3},
                                         new float[3]{15,4,3},
                                         new float[3]{16,3,3},
                                         new float[3]{17,3,3},
                                         new float[3]{18,3,3},
                                          new float[4]{19,3,2,2},
                                          new float[5]{20,2,2,1,1}};

	/// <summary>
	/// Unlike the two tables above, rows carry no leading level number, so row i belongs to level i
	/// + 1. The values are indices from 0 to 30.
	/// </summary>
	public int[][] levelPath = new int[][]{ new int[2]{0,1},
                                            new int[2]{2,1},
											new int[2]{2,3},											
											new int[2]{3,4},
											new int[2]{6,5},
											new int[2]{4,7},
                                            new int[2]{13,8},
                                            new int[2]{12,11},
                                            new int[3]{12,11,14},
                                            new int[3]{11,14,15},
                                            new int[3]{15,10,9},  
                                            new int[3]{3,4,16},
											new int[3]{17,18,19},
											new int[3]{22,20,21},											
											new int[3]{0,16,15},
                                            new int[3]{26,27,18},
                                            new int[3]{17,28,29},
                                            new int[3]{12,15,11},
                                            new int[4]{25,23,24,26},
                                            new int[5]{30,24,19,17,23} };

	/// <summary>
	/// Same shape as levelPath and equal in many slots, but some slots hold 0 where levelPath has a
	/// value. Level 5 is {6, 0} here against {6, 5} there.
	/// </summary>
	public int[][] _EnemyPath = new int[][]{new int[2]{1,1},
                                            new int[2]{2,1},
											new int[2]{2,3},											
											new int[2]{3,4},
											new int[2]{6,0},
											new int[2]{4,0},
                                            new int[2]{13,0},
                                            new int[2]{12,11},
                                            new int[3]{12,11,14},
                                            new int[3]{11,14,15},
                                            new int[3]{15,0,0},  
                                            new int[3]{3,4,0},
											new int[3]{17,0,0},
											new int[3]{22,0,0},											
											new int[3]{1,0,15},
                                            new int[3]{26,27,0},
                                            new int[3]{17,0,0},
                                            new int[3]{12,15,11},
                                            new int[4]{25,0,0,26},
                                            new int[5]{30,0,0,17,0} };

	/// <summary>
	/// Twenty single-element rows. Row 0 is new int[1], which defaults to 0, so row i always holds
	/// i.
	/// </summary>
	public int[][] propsPosition=new int[][]{new int[1],
                                             new int[1]{ 1 },
											 new int[1]{ 2 },
                                             new int[1]{ 3 },
											 new int[1]{ 4 },
											 new int[1]{ 5 },
                                             new int[1]{ 6 },
											 new int[1]{ 7 },
											 new int[1]{ 8 },
											 new int[1]{ 9 },
                                             new int[1]{ 10 },
											 new int[1]{ 11 },
											 new int[1]{ 12 },
											 new int[1]{ 13 },
                                             new int[1]{ 14 },
											 new int[1]{ 15 },
											 new int[1]{ 16 },
											 new int[1]{ 17 },
                                             new int[1]{ 18 },
											 new int[1]{ 19 },
											 };
											 
	/// <summary>
	/// A single row of 13 targets, fewer than the 20 levels in the other tables. Reading
	/// levelCoinTarget[0][13] or beyond throws IndexOutOfRangeException.
	/// </summary>
	public int[][] levelCoinTarget = new int[][]{new int[13]{34,58,70,58,41,60,125,120,125,173,166,166,204}}; 
											
	/// <summary>
	/// All three rows are identical, so the row index does not change the result; for example,
	/// levelTimer[r, 4] is 55 for every r.
	/// </summary>
	public int[,] levelTimer = new int[,] {{25,60,45,55,55,95,105,65,125,125,175,120,220,75,90,120,190,90,200,290},
											{25,60,45,55,55,95,105,65,125,125,175,120,220,75,90,120,190,90,200,290},
											{25,60,45,55,55,95,105,65,125,125,175,120,220,75,90,120,190,90,200,290}};
											
	/// <summary>
	/// Row 0 starts at 50 and drops by 5 every two levels down to 5. Rows 1 and 2 are identical,
	/// going from 25 down to 5.
	/// </summary>
	public int[,] extraTime = new int[,] {{50,50,45,45,40,40,35,35,30,30,25,25,20,20,15,15,10,10,5,5},
										   {25,25,22,22,20,20,16,16,15,15,12,12,10,10,7,7,5,5,5,5},
											{25,25,22,22,20,20,16,16,15,15,12,12,10,10,7,7,5,5,5,5}};
	
}
