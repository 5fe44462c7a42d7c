using UnityEngine;

public class WaveScript : MonoBehaviour
{
	private float seaPhase;//keeps the waves moving
	public float[] xPosition;//x-positions of nodes
	public float[] yPosition;//y-positions of nodes
	private float[] Velocity;//velocity of nodes
	private float[] Acceleration;//acceleration of nodes
	private float[] baseHeight;//where the y-position of the node is supposed to go
	private LineRenderer Body;//for drawing a line
	private int edgeCount;//amount of edges
	private int nodeCount;//amount of nodes
	private GameObject[] meshObject;//what creates the triangles
	private Mesh[] meshes;//actual triangle between nodes
	private GameObject[] colliders;//for when the player hits the water

	public float springHardness;//for the node's spring stuff
	public float damping;//for the node's spring stuff
	public float spread;//how quickly the waves travel across the area
	public float zDepth;//how "deep" the water is
	public int nodesPerUnit;//how many nodes on water per unit
	public float lineThickness;//how thick the line drawn over the area
	public float seaLength; //how short the waves are
	public float seaSpeed;//how quickly the waves move
	public float seaAmplitude;//height of waves
	public float sideMargin;//how far left/right offscreen water should go
	public float topBorder;//where the water surface starts at the top
	private float leftBorder;//where the water mesh should extend out towards the left
	private float rightBorder;//where the water mesh should extend out towards the right
	private float bottomBorder; //where the water mesh should extend out towards the bottom
	public GameObject splashObject;
	public Material mat;
	public GameObject waterMesh;
	
	public void SpawnWater(float left, float right, float top, float bottom)//spawnthe area
	{
		leftBorder = left; rightBorder = right; topBorder = top; bottomBorder = bottom;
		//how many edges based on the number of total nodes
		edgeCount = Mathf.RoundToInt((right - left) * nodesPerUnit);
		nodeCount = edgeCount + 1; //number of nodes based on edge count

		seaPhase = 0;
		//set up line settings
		Body = gameObject.AddComponent<LineRenderer>();
		Body.material = mat;
		// A queue this low draws before standard geometry.
		Body.material.renderQueue = 100;
		Body.numPositions = nodeCount;
		Body.startWidth = lineThickness; Body.endWidth = lineThickness;

		xPosition = new float[nodeCount];yPosition = new float[nodeCount];Velocity = new float[nodeCount];
		Acceleration = new float[nodeCount];baseHeight = new float[nodeCount];colliders = new GameObject[edgeCount];
		meshes = new Mesh[edgeCount];meshObject = new GameObject[edgeCount];
		
		//set up node and line position
		for (int i = 0; i < nodeCount; i++)
		{
			yPosition[i] = top;
			xPosition[i] = left + (right - left) * i / edgeCount;
			Acceleration[i] = 0; Velocity[i] = 0;
			Body.SetPosition(i, new Vector3(xPosition[i], yPosition[i], zDepth));
		}

		//set up meshes
		for (int j = 0; j < edgeCount; j++)
		{
			baseHeight[j] = topBorder+ Mathf.Sin((xPosition[j] - xPosition[0]) / seaLength)*seaAmplitude;
			yPosition[j] = baseHeight[j];

			meshes[j] = new Mesh();
			Vector3[] vertices = new Vector3[4]{
				new Vector3(xPosition[j], yPosition[j], zDepth),
				new Vector3(xPosition[j + 1], yPosition[j+1], zDepth),
				new Vector3(xPosition[j], bottom, zDepth),
				new Vector3(xPosition[j + 1], bottom, zDepth)
			};
			Vector2[] uv = new Vector2[4]{
				new Vector2(0, 1),new Vector2(1, 1),
				new Vector2(0, 0),new Vector2(1, 0)
			};
			// Clockwise winding as seen looking along +z, which Unity draws as the front face.
			int[] triangles = new int[6]{ 0,1,3, 3,2,0 };
			meshes[j].vertices = vertices; meshes[j].uv = uv; meshes[j].triangles = triangles;

			//spawn the object that shows the mesh
			meshObject[j] = Instantiate(waterMesh, Vector3.zero, Quaternion.identity);
			meshObject[j].GetComponent<MeshFilter>().mesh = meshes[j];
			meshObject[j].transform.parent = transform;
			
			//and make the corresponding collider
			colliders[j] = new GameObject();
			colliders[j].name = "WaveTrigger";
			colliders[j].AddComponent<BoxCollider2D>();
			colliders[j].transform.parent = transform;
			// Centred on the edge and lowered by half its 0.5 height, so the box's top sits on the
			// surface.
			colliders[j].transform.position = new Vector3(left + (right-left) * (j+0.5f)/edgeCount, baseHeight[j] - 0.25f, 0);
			colliders[j].transform.localScale = new Vector3((right - left) /edgeCount, 0.5f, 1);
			// Solid rather than a trigger, so bodies collide with the surface.
			colliders[j].GetComponent<BoxCollider2D>().isTrigger = false;
			colliders[j].AddComponent<WaterDetector>();
			// A layer named "Waves" must exist in the project settings.
			colliders[j].layer = LayerMask.NameToLayer("Waves");
		}
	}

	void UpdateMeshes()//keeps going across the edges to update the meshes
	{
		for( int i = 0; i < meshes.Length; i++)
		{
			Vector3[] vertices = new Vector3[4]{
				new Vector3(xPosition[i], yPosition[i], zDepth),
				new Vector3(xPosition[i + 1], yPosition[i+1], zDepth),
				new Vector3(xPosition[i], bottomBorder, zDepth),
				new Vector3(xPosition[i + 1], bottomBorder, zDepth)
			};
			meshes[i].vertices = vertices;
			// Follows the average height of the edge's two nodes, keeping the box top on the
			// moving surface.
			colliders[i].transform.position = new Vector3(leftBorder + (rightBorder - leftBorder) * (i + 0.5f) / edgeCount, (yPosition[i]+yPosition[i+1])/2 - 0.25f, 0);
		}
	}

	void FixedUpdate()
	{
		//spring physics
		//force = -springhardness * displacement - velocity * damping
		//and when force is calculated it updates acceleration, which updates velocity, which updates the springiness

		//this timing thing is so the waves are consistant across all machines and not offset due to FPS
		seaPhase += Time.fixedDeltaTime*(-seaSpeed);
		if (seaPhase > 2 * Mathf.PI)
			seaPhase -= 2 * Mathf.PI;
		else if (seaPhase < 0)
			seaPhase += 2 * Mathf.PI;
		//(2pi and 0) are in the same spot on the wave, so when it leaves that range bring it back
		for (int i = 0; i < xPosition.Length; i++)
		{
			baseHeight[i] = topBorder + Mathf.Sin((xPosition[i] - xPosition[0])/seaLength + seaPhase) * seaAmplitude;
			
			// The spring force is applied once per fixed step, not scaled by time.
			float force = springHardness * (yPosition[i] - baseHeight[i]) + Velocity[i] * damping;

			Acceleration[i] = -force;
			// Position moves with the old velocity before the velocity takes the new acceleration.
			yPosition[i] += Velocity[i];
			Velocity[i] += Acceleration[i];
			Body.SetPosition(i, new Vector3(xPosition[i], yPosition[i], zDepth));
		}

		//set up how the waves physically travel
		float[] leftDeltas = new float[xPosition.Length];
		float[] rightDeltas = new float[xPosition.Length];

		// Eight passes push the surface differences further along per step; neighbour velocities
		// add up across every pass.
		for (int j = 0; j < 8; j++)
		{
			for (int i = 0; i < xPosition.Length; i++)
			{
				//adjacent nodes being pushed by this one
				if (i > 0)
				{
					leftDeltas[i] = spread * (yPosition[i] - yPosition[i - 1]);
					Velocity[i - 1] += leftDeltas[i];
				}
				if (i < xPosition.Length - 1)
				{
					rightDeltas[i] = spread * (yPosition[i] - yPosition[i + 1]);
					Velocity[i + 1] += rightDeltas[i];
				}
			}
		}

		//also have adjacent nodes pushing this one back
		for (int i = 0; i < xPosition.Length; i++)
		{
			// The positions are nudged with the deltas from the last pass only.
			if (i > 0)
				yPosition[i - 1] += leftDeltas[i];
			if (i < xPosition.Length - 1)
				yPosition[i + 1] += rightDeltas[i];
		}

		//once everything moved, update the meshes
		UpdateMeshes();
	}

	public void Splash(float xHit, float velocity)
	{
		// Hits outside the first and last node, ends included, are ignored.
		if (xHit >= xPosition[0] && xHit <= xPosition[xPosition.Length - 1])//if within x range of striking the water
		{
			xHit -= xPosition[0];
			//find closest node and push it down
			int index = Mathf.RoundToInt((xPosition.Length - 1) * (xHit / (xPosition[xPosition.Length - 1] - xPosition[0])));
			Velocity[index] += velocity;
			if (index > 0)
				Velocity[index - 1] += velocity / 2;
			if (index < xPosition.Length - 1)
				Velocity[index + 1] += velocity / 2;

			//adding a little splash effect on lighter hits
			if (Mathf.Abs(velocity) <= 0.3f)
			{
				// Placed one unit further along z than the water and removed after two seconds.
				GameObject splash = Instantiate(splashObject, new Vector3(xPosition[index], yPosition[index] + velocity * 1.1f, zDepth + 1), splashObject.transform.rotation);
				Destroy(splash, 2);
			}
		}
	}

	// Use this for initialization
	void Start()
	{
		// Needs the game controller to be set before this runs. Water extends sideMargin past each
		// side of its boundary.
		leftBorder = GameControllerScript.gameController.gameBoundary.xMin - sideMargin;
		rightBorder = GameControllerScript.gameController.gameBoundary.xMax + sideMargin;
		bottomBorder = GameControllerScript.gameController.gameBoundary.yMin;
		SpawnWater(leftBorder, rightBorder, topBorder, bottomBorder);

	}

	// Update is called once per frame
	void Update()
	{
		
	}
}
