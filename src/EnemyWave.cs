/*
 * Spawns one wave of enemy ships. initShipMatrix builds the list of positions for each ship slot,
 * and initEnemies then schedules initShip once per ship at fixed intervals. Each initShip call
 * picks a ship type for the current slot by wave type, loads the ship, gives it its positions and
 * advances a shared slot index that wraps to zero. decreaseShip counts ships down and calls the
 * game manager's nextWave when none remain. setMaxShip and setShowEachEnemyIntervalTime must be
 * called before initEnemies, which sizes the arrays and timings from them.
 */
using UnityEngine;

/*
 * EnemyWave supports initialize the enemy ships with the specific defined postion so we can create
 * any position of enemy ships set we want.
 * 
 */

public class EnemyWave : MonoBehaviour
{
	protected EnemyShip[] _enemies;
	/// <summary>
	/// This is the next slot initShip fills; it wraps to 0 after the last ship.
	/// </summary>
	protected int currentShipIndex;
	/// <summary>
	/// Ships left before the wave counts as finished; initShipMatrix resets it to _maxShip and
	/// decreaseShip counts it down.
	/// </summary>
	protected int shipCount;

	protected Vector3[][] posMatrix;
	protected int currentWaveType;

	/// <summary>
	/// Wave types 0 to 11 have layouts below; any other type leaves the wave empty.
	/// </summary>
	protected int _maxWaveSupport = 12;
	protected int _maxShip = 20;
	protected float _showInteralTime = 0.4f;

	public void setMaxShip(int mShip)
	{
		_maxShip = mShip;
	}

	public void initEnemies(int waveType = 0)
	{
		// The layout is built first because an unknown wave type sets _maxShip to 0, and that
		// value then sizes the array and the loop. With 20 ships at 0.4 s, the last ship spawns at
		// 7.6 s.
		initShipMatrix(waveType);
		_enemies = new EnemyShip[_maxShip];

		int i = 0;
		for (i = 0; i < _maxShip; i++) {
			Invoke("initShip", (i * _showInteralTime));
		}
	}

	public int getMaxWaveSupport()
	{
		return _maxWaveSupport;
	}

	public void setShowEachEnemyIntervalTime(float refShowUpTime = 0.4f)
	{
		_showInteralTime = refShowUpTime;
	}

	public virtual void initShipMatrix(int waveType = 0)
	{
		currentWaveType = waveType;
		float sX = 0;
		float[] arrY;
		float[] arrX;
		float z = 0;
	
		int i = 0;
		switch(waveType)
		{
		// Seven rows by up to four columns: ship i takes row i%7 and column i/7, and enters at x 0
		// with its row mirrored vertically, so ship 8 goes from (0,-2.8) to (2,2.8).
		case 0:
		//wave 1
		posMatrix = new Vector3[_maxShip][];
		arrY = new float[]{ 4.2f, 2.8f, 1.4f, 0, -1.4f, -2.8f, -4.2f};
		arrX = new float[]{ sX, sX+2, sX+4, sX+6};
		float x = arrX[0];

		i = 0;
		for (i = 0; i < _maxShip; i++)
		{
			if (i >= 21)
				x = arrX[3];
			else if (i >= 14)
				x = arrX[2];
			else if (i >= 7)
				x = arrX[1];
			posMatrix[i] = new Vector3[2]{new Vector3(0,arrY[(i%7)]*-1,z),new Vector3(x,arrY[(i%7)], z)};
		}
		break;
		case 1:
			//wave 2
			posMatrix = new Vector3[_maxShip][];
			arrY = new float[]{4.2f, 2.8f, 1.4f, 0, -1.4f, -2.8f, -4.2f};
			arrX = new float[]{ sX, sX+2, sX+4, sX+6};
			x = arrX[0];

			i = 0;
			for (i = 0; i < _maxShip; i++)
			{
				if (i >= 21)
					x = arrX[3];
				else if (i >= 14)
					x = arrX[2];
				else if (i >= 7)
					x = arrX[1];
				posMatrix[i] = new Vector3[2]{new Vector3(Config.vTopLeft.x+3,arrY[(i%7)]*-1,z),new Vector3(x,arrY[(i%7)], z)};
			}
			break;
		case 2:
			//wave 3
			posMatrix = new Vector3[_maxShip][];
			sX = 2;
			arrY = new float[]{4.2f, 2.8f, 1.4f, 0, -1.4f, -2.8f, -4.2f};
			arrX = new float[]{ sX, sX+2, sX+4, sX+6};
			x = arrX[0];
			
			i = 0;
			for (i = 0; i < _maxShip; i++)
			{
				if (i >= 21)
					x = arrX[3];
				else if (i >= 14)
					x = arrX[2];
				else if (i >= 7)
					x = arrX[1];
				// The two entry points use only rows 4.2 and 2.8, alternating by i%2; ship 3 runs
				// (6,-2.8), (-1,-2.8), (2,0).
				posMatrix[i] = new Vector3[3]{new Vector3(6,arrY[(i%2)]*-1,z),new Vector3(-1,arrY[(i%2)]*-1,z),new Vector3(x,arrY[(i%7)], z)};
			}
			break;
		case 3:
			//wave 4
			posMatrix = new Vector3[_maxShip][];
			arrY = new float[]{1.4f, 0, -1.4f};
			
			i = 0;
			for (i = 0; i < _maxShip; i++)
			{
				// Three rows are cycled by i%3, with no columns: each ship enters at x 7, passes x
				// -3 and ends at x 6, two units above its row.
				posMatrix[i] = new Vector3[3]{new Vector3(7,arrY[(i%3)],z),new Vector3(-3,arrY[(i%3)],z),new Vector3(6,arrY[(i%3)]+2, z)};
			}

			break;
		case 4:
	        case 6:
			//wave 5, 7
			posMatrix = new Vector3[_maxShip][];
			arrY = new float[]{4.2f, 2.8f, 1.4f, 0, -1.4f, -2.8f, -4.2f};
			arrX = new float[]{ sX, sX+2, sX+4, sX+6};
			x = arrX[0];

			i = 0;
			for (i = 0; i < _maxShip; i++)
			{
				if (i >= 21)
					x = arrX[3];
				else if (i >= 14)
					x = arrX[2];
				else if (i >= 7)
					x = arrX[1];
				posMatrix[i] = new Vector3[3]{new Vector3(3,arrY[(i%2)]*-1,z),new Vector3(-3,arrY[(i%2)]*-1,z),new Vector3(x,arrY[(i%7)], z)};
			}
			break;
		case 5:
	        case 7:
			//wave 6, 8
			posMatrix = new Vector3[_maxShip][];
			arrY = new float[]{4.2f, 2.8f, 1.4f, 0, -1.4f, -2.8f, -4.2f};
			arrX = new float[]{ sX, sX+2, sX+4, sX+6};
			x = arrX[0];

			i = 0;
			for (i = 0; i < _maxShip; i++)
			{
				if (i >= 21)
					x = arrX[3];
				else if (i >= 14)
					x = arrX[2];
				else if (i >= 7)
					x = arrX[1];
				posMatrix[i] = new Vector3[2]{new Vector3(Config.vTopLeft.x,arrY[(i%7)]*-1,z),new Vector3(x,arrY[(i%7)], z)};
			}
			break;
		case 8:
	        case 9:
			//wave 9,10
			posMatrix = new Vector3[_maxShip][];
			arrY = new float[]{2.8f, 1.4f, 0, -1.4f, -2.8f};
			arrX = new float[]{ sX, sX+2, sX+4, sX+6};
			x = arrX[0];

			i = 0;

			for (i = 0; i < _maxShip; i++)
			{
			// Five ships share each column, so ships 15 to 19 reach x 6; arrX holds four columns,
			// so this layout covers at most 20 ships.
			x = arrX[i/5];
				posMatrix[i] = new Vector3[2]{new Vector3(0,arrY[(i%5)]*-1,z),new Vector3(x,arrY[(i%5)], z)};
			}
			break;
		case 10:
	        case 11:
			//wave 11,12
			posMatrix = new Vector3[_maxShip][];
			sX = 2;
			arrY = new float[]{2.8f, 1.4f, 0, -1.4f, -2.8f};
			arrX = new float[]{ sX, sX+2, sX+4, sX+6};
			x = arrX[0];

			i = 0;
			for (i = 0; i < _maxShip; i++)
			{
				x = arrX[i/5];
				posMatrix[i] = new Vector3[3]{new Vector3(6,arrY[(i%2)]*-1,z),new Vector3(-1,arrY[(i%2)]*-1,z),new Vector3(x,arrY[(i%5)], z)};
			
			}

			break;
		default:
			// An unknown type yields no ships and leaves posMatrix as it was.
			_maxShip = 0;
			break;
		}

		shipCount = _maxShip;
	}

	public virtual void initShip()
	{
		switch (currentWaveType)
		{
			case 0:
						
			if (currentShipIndex == 10 || currentShipIndex == 12)
					_enemies[currentShipIndex] = EnemyShipLoader.instance.loadEnemyShip(1);
			else
				 _enemies[currentShipIndex] = EnemyShipLoader.instance.loadEnemyShip(0);
				
			break;
			
			case 1:
				//random enemy type		
				if (currentShipIndex % 4 == 0)
					_enemies[currentShipIndex] = EnemyShipLoader.instance.loadEnemyShip(1);
				else
					_enemies[currentShipIndex] = EnemyShipLoader.instance.loadEnemyShip(0);	
			break;
		// Indices 10 and 12 are tested before %4, so slot 12 gets type 2 rather than 1.
		case 2:
		case 4:
		case 6:
			//wave 3, 5, 7
			if (currentShipIndex == 10 || currentShipIndex == 12)
				_enemies[currentShipIndex] = EnemyShipLoader.instance.loadEnemyShip(2);
			else if (currentShipIndex % 4 == 0)
				_enemies[currentShipIndex] = EnemyShipLoader.instance.loadEnemyShip(1);
			else
				_enemies[currentShipIndex] = EnemyShipLoader.instance.loadEnemyShip(0);
			break;
		// Multiples of 10 are tested first, so slots 0 and 10 get type 2, while 3, 6, 9, 12 and so
		// on get type 1.
		case 3:
	        case 5:
	        case 7:
			//wave 4,6,8
			if (currentShipIndex % 10 == 0)
				_enemies[currentShipIndex] = EnemyShipLoader.instance.loadEnemyShip(2);
			else if (currentShipIndex % 3 == 0)
				_enemies[currentShipIndex] = EnemyShipLoader.instance.loadEnemyShip(1);
			else
				_enemies[currentShipIndex] = EnemyShipLoader.instance.loadEnemyShip(0);
			break;
			case 8:
	        case 9:
			//wave 9,10
			int[] arr = new int[]{1,8,9,10,13};
			if (isInArray(currentShipIndex, arr))
				_enemies[currentShipIndex] = EnemyShipLoader.instance.loadEnemyShip(1);
			else
				 _enemies[currentShipIndex] = EnemyShipLoader.instance.loadEnemyShip(0);
			break;
		case 10:
		case 11:
			//wave 11,12
			arr = new int[]{1,3,5,7,9};
			if (isInArray(currentShipIndex, arr))
					_enemies[currentShipIndex] = EnemyShipLoader.instance.loadEnemyShip(1);
			else
				_enemies[currentShipIndex] = EnemyShipLoader.instance.loadEnemyShip(0);

			break;
			
		default:
			 _enemies[currentShipIndex] = EnemyShipLoader.instance.loadEnemyShip(0);
			break;
		}

		// Each ship receives its slot index and that slot's position list from posMatrix.
		_enemies[currentShipIndex].startShip(currentShipIndex, posMatrix[currentShipIndex], 10);
		
		// Wrapping lets a later initEnemies call fill slots from 0 again.
		currentShipIndex++;
		
		if (currentShipIndex >= _maxShip)
			currentShipIndex = 0;
		
	}

	public void decreaseShip()
	{
		shipCount--;
		
		// Only the exact drop to 0 triggers the next wave; further calls go negative without
		// triggering it again.
		if (shipCount == 0)
		{
			GameManager.getInstance().nextWave();
		}
	}

	protected bool isInArray(int val, int[] arr)
	{
		bool re = false;
		int i = 0;
		for (i = 0; i < arr.Length; i++)
		{
			if (val == arr[i])
			{
				re = true;
				break;
			}
		}
		return re;
	}
	
}
