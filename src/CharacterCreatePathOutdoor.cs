using UnityEngine;

/// <summary>
/// Paths of the visitors on the festival ground. The ground is a graph of waypoints: two waypoints
/// are joined when they lie at most NACHBAR_RADIUS apart (the walkways form a 10-unit lattice, so
/// each waypoint is joined to its eight lattice neighbours). A path is searched with Dijkstra and
/// stored per visitor in 512 slots of character_pathtrees: slot 0 holds the destination and the
/// returned index the waypoint nearest to the start, so the path is read from that index down.
/// </summary>
public static class CharacterCreatePathOutdoor
{
	/// <summary>
	/// x,z pairs in the CharacterSystem's space. Waypoints 0-47 stand in front of the 16 ride
	/// pitches (three per pitch, ride pitch = waypoint/3, 0-3 big rides), 48-143 in front of the 32
	/// tent pitches (three per pitch, group = waypoint/3 - 16, see CharacterSystem.spielerzelt_translate),
	/// 144-924 are the walkways, which are also the 781 spawn points.
	/// </summary>
	public static float[] WaypointTable = {
		-10,270,0,270,10,270,-10,-290,0,-290,10,-290,-90,270,-80,270,-70,270,70,-290,80,-290,90,-290,-80,-250,-80,-240,-80,-230,-80,-160,-80,-150,-80,-140,-80,-70,-80,-60,-80,-50,-80,20,-80,30,-80,40,
		-80,110,-80,120,-80,130,-80,200,-80,210,-80,220,80,-250,80,-240,80,-230,80,-160,80,-150,80,-140,80,-70,80,-60,80,-50,80,20,80,30,80,40,80,110,80,120,80,130,80,200,80,210,80,220,
		-20,-260,-20,-250,-20,-240,-20,-130,-20,-120,-20,-110,-20,0,-20,10,-20,20,-20,130,-20,140,-20,150,20,-260,20,-250,20,-240,20,-130,20,-120,20,-110,20,0,20,10,20,20,20,130,20,140,20,150,
		-20,-230,-20,-220,-20,-210,-20,-100,-20,-90,-20,-80,-20,30,-20,40,-20,50,-20,160,-20,170,-20,180,20,-230,20,-220,20,-210,20,-100,20,-90,20,-80,20,30,20,40,20,50,20,160,20,170,20,180,
		-20,-200,-20,-190,-20,-180,-20,-70,-20,-60,-20,-50,-20,60,-20,70,-20,80,-20,190,-20,200,-20,210,20,-200,20,-190,20,-180,20,-70,20,-60,20,-50,20,60,20,70,20,80,20,190,20,200,20,210,
		-20,-170,-20,-160,-20,-150,-20,-40,-20,-30,-20,-20,-20,90,-20,100,-20,110,-20,220,-20,230,-20,240,20,-170,20,-160,20,-150,20,-40,20,-30,20,-20,20,90,20,100,20,110,20,220,20,230,20,240,
		-100,-290,-90,-290,-80,-290,-70,-290,-60,-290,-50,-290,-40,-290,-30,-290,-20,-290,20,-290,30,-290,40,-290,50,-290,60,-290,100,-290,-120,-280,-110,-280,-100,-280,-90,-280,-80,-280,-70,-280,-60,-280,-50,-280,-40,-280,
		-30,-280,-20,-280,-10,-280,0,-280,10,-280,20,-280,30,-280,40,-280,50,-280,60,-280,70,-280,80,-280,90,-280,100,-280,110,-280,120,-280,-120,-270,-110,-270,-100,-270,-90,-270,-80,-270,-70,-270,-60,-270,-50,-270,
		-40,-270,-30,-270,-20,-270,-10,-270,0,-270,10,-270,20,-270,30,-270,40,-270,50,-270,60,-270,70,-270,80,-270,90,-270,100,-270,110,-270,120,-270,-120,-260,-110,-260,-100,-260,-90,-260,-80,-260,-70,-260,-10,-260,
		0,-260,10,-260,70,-260,80,-260,90,-260,100,-260,110,-260,120,-260,-120,-250,-70,-250,-10,-250,0,-250,10,-250,70,-250,120,-250,-120,-240,-70,-240,-10,-240,0,-240,10,-240,70,-240,120,-240,-120,-230,-70,-230,
		-10,-230,0,-230,10,-230,70,-230,120,-230,-120,-220,-110,-220,-100,-220,-90,-220,-80,-220,-70,-220,-10,-220,0,-220,10,-220,70,-220,80,-220,90,-220,100,-220,110,-220,120,-220,-120,-210,-110,-210,-100,-210,-90,-210,
		-80,-210,-70,-210,-10,-210,0,-210,10,-210,70,-210,80,-210,90,-210,100,-210,110,-210,120,-210,-120,-200,-110,-200,-100,-200,-90,-200,-80,-200,-70,-200,-10,-200,0,-200,10,-200,70,-200,80,-200,90,-200,100,-200,
		110,-200,120,-200,-120,-190,-110,-190,-100,-190,-90,-190,-80,-190,-70,-190,-10,-190,0,-190,10,-190,70,-190,80,-190,90,-190,100,-190,110,-190,120,-190,-120,-180,-110,-180,-100,-180,-90,-180,-80,-180,-70,-180,-10,-180,
		0,-180,10,-180,70,-180,80,-180,90,-180,100,-180,110,-180,120,-180,-120,-170,-110,-170,-100,-170,-90,-170,-80,-170,-70,-170,-10,-170,0,-170,10,-170,70,-170,80,-170,90,-170,100,-170,110,-170,120,-170,-120,-160,
		-70,-160,-10,-160,0,-160,10,-160,70,-160,120,-160,-120,-150,-70,-150,-10,-150,0,-150,10,-150,70,-150,120,-150,-120,-140,-70,-140,-60,-140,-50,-140,-40,-140,-30,-140,-20,-140,-10,-140,0,-140,10,-140,20,-140,
		30,-140,40,-140,50,-140,60,-140,70,-140,120,-140,-120,-130,-110,-130,-100,-130,-90,-130,-80,-130,-70,-130,-10,-130,0,-130,10,-130,70,-130,80,-130,90,-130,100,-130,110,-130,120,-130,-120,-120,-110,-120,-100,-120,
		-90,-120,-80,-120,-70,-120,-10,-120,0,-120,10,-120,70,-120,80,-120,90,-120,100,-120,110,-120,120,-120,-120,-110,-110,-110,-100,-110,-90,-110,-80,-110,-70,-110,-10,-110,0,-110,10,-110,70,-110,80,-110,90,-110,
		100,-110,110,-110,120,-110,-120,-100,-110,-100,-100,-100,-90,-100,-80,-100,-70,-100,-10,-100,0,-100,10,-100,70,-100,80,-100,90,-100,100,-100,110,-100,120,-100,-120,-90,-110,-90,-100,-90,-90,-90,-80,-90,-70,-90,
		-10,-90,0,-90,10,-90,70,-90,80,-90,90,-90,100,-90,110,-90,120,-90,-120,-80,-110,-80,-100,-80,-90,-80,-80,-80,-70,-80,-10,-80,0,-80,10,-80,70,-80,80,-80,90,-80,100,-80,110,-80,120,-80,
		-120,-70,-70,-70,-10,-70,0,-70,10,-70,70,-70,120,-70,-120,-60,-70,-60,-10,-60,0,-60,10,-60,70,-60,120,-60,-120,-50,-70,-50,-10,-50,0,-50,10,-50,70,-50,120,-50,-120,-40,-110,-40,-100,-40,
		-90,-40,-80,-40,-70,-40,-10,-40,0,-40,10,-40,70,-40,80,-40,90,-40,100,-40,110,-40,120,-40,-120,-30,-110,-30,-100,-30,-90,-30,-80,-30,-70,-30,-10,-30,0,-30,10,-30,70,-30,80,-30,90,-30,
		100,-30,110,-30,120,-30,-120,-20,-110,-20,-100,-20,-90,-20,-80,-20,-70,-20,-10,-20,0,-20,10,-20,70,-20,80,-20,90,-20,100,-20,110,-20,120,-20,-120,-10,-110,-10,-100,-10,-90,-10,-80,-10,-70,-10,
		-60,-10,-50,-10,-40,-10,-30,-10,-20,-10,-10,-10,0,-10,10,-10,20,-10,30,-10,40,-10,50,-10,60,-10,70,-10,80,-10,90,-10,100,-10,110,-10,120,-10,-120,0,-110,0,-100,0,-90,0,-80,0,
		-70,0,-10,0,0,0,10,0,70,0,80,0,90,0,100,0,110,0,120,0,-120,10,-110,10,-100,10,-90,10,-80,10,-70,10,-10,10,0,10,10,10,70,10,80,10,90,10,100,10,110,10,
		120,10,-120,20,-70,20,-10,20,0,20,10,20,70,20,120,20,-120,30,-70,30,-10,30,0,30,10,30,70,30,120,30,-120,40,-70,40,-10,40,0,40,10,40,70,40,120,40,-120,50,-110,50,
		-100,50,-90,50,-80,50,-70,50,-10,50,0,50,10,50,70,50,80,50,90,50,100,50,110,50,120,50,-120,60,-110,60,-100,60,-90,60,-80,60,-70,60,-10,60,0,60,10,60,70,60,80,60,
		90,60,100,60,110,60,120,60,-120,70,-110,70,-100,70,-90,70,-80,70,-70,70,-10,70,0,70,10,70,70,70,80,70,90,70,100,70,110,70,120,70,-120,80,-110,80,-100,80,-90,80,-80,80,
		-70,80,-10,80,0,80,10,80,70,80,80,80,90,80,100,80,110,80,120,80,-120,90,-110,90,-100,90,-90,90,-80,90,-70,90,-10,90,0,90,10,90,70,90,80,90,90,90,100,90,110,90,
		120,90,-120,100,-110,100,-100,100,-90,100,-80,100,-70,100,-10,100,0,100,10,100,70,100,80,100,90,100,100,100,110,100,120,100,-120,110,-70,110,-10,110,0,110,10,110,70,110,120,110,-120,120,
		-70,120,-60,120,-50,120,-40,120,-30,120,-20,120,-10,120,0,120,10,120,20,120,30,120,40,120,50,120,60,120,70,120,120,120,-120,130,-70,130,-10,130,0,130,10,130,70,130,120,130,-120,140,
		-110,140,-100,140,-90,140,-80,140,-70,140,-10,140,0,140,10,140,70,140,80,140,90,140,100,140,110,140,120,140,-120,150,-110,150,-100,150,-90,150,-80,150,-70,150,-10,150,0,150,10,150,70,150,
		80,150,90,150,100,150,110,150,120,150,-120,160,-110,160,-100,160,-90,160,-80,160,-70,160,-10,160,0,160,10,160,70,160,80,160,90,160,100,160,110,160,120,160,-120,170,-110,170,-100,170,-90,170,
		-80,170,-70,170,-10,170,0,170,10,170,70,170,80,170,90,170,100,170,110,170,120,170,-120,180,-110,180,-100,180,-90,180,-80,180,-70,180,-10,180,0,180,10,180,70,180,80,180,90,180,100,180,
		110,180,120,180,-120,190,-110,190,-100,190,-90,190,-80,190,-70,190,-10,190,0,190,10,190,70,190,80,190,90,190,100,190,110,190,120,190,-120,200,-70,200,-10,200,0,200,10,200,70,200,120,200,
		-120,210,-70,210,-10,210,0,210,10,210,70,210,120,210,-120,220,-70,220,-10,220,0,220,10,220,70,220,120,220,-120,230,-110,230,-100,230,-90,230,-80,230,-70,230,-10,230,0,230,10,230,70,230,
		80,230,90,230,100,230,110,230,120,230,-120,240,-110,240,-100,240,-90,240,-80,240,-70,240,-10,240,0,240,10,240,70,240,80,240,90,240,100,240,110,240,120,240,-120,250,-110,250,-100,250,-90,250,
		-80,250,-70,250,-60,250,-50,250,-40,250,-30,250,-20,250,-10,250,0,250,10,250,20,250,30,250,40,250,50,250,60,250,70,250,80,250,90,250,100,250,110,250,120,250,-120,260,-110,260,-100,260,
		-90,260,-80,260,-70,260,-60,260,-50,260,-40,260,-30,260,-20,260,-10,260,0,260,10,260,20,260,30,260,40,260,50,260,60,260,70,260,80,260,90,260,100,260,110,260,120,260,-100,270,-60,270,
		-50,270,-40,270,-30,270,-20,270,20,270,30,270,40,270,50,270,60,270,70,270,80,270,90,270,100,270
	};

	public static int[] character_pathtrees;		// 512 eintraege je besucher, von hinten nach vorne gelesen

	private const float NACHBAR_RADIUS = 14.2f;
	private static int[][] nachbarn;

	// Buffers of the path search, shared by all searches (the scripts run on one thread).
	private static float[] kosten;
	private static int[] vorgaenger;
	private static bool[] fertig;
	private static int[] heapKnoten = new int[64];
	private static float[] heapKosten = new float[64];
	private static int offen;

	public static void InitPathSystem(int numberBesucher)
	{
		character_pathtrees = new int[512*numberBesucher];
		if(nachbarn == null) nachbarn = ErzeugeNachbarn(WaypointTable, NACHBAR_RADIUS);
	}

	/// <summary>
	/// zielort is a waypoint (the player's tent is 48+spielerzelt*3); 0 means no fixed goal, the
	/// visitor strolls to a waypoint picked at random. Returns the start index of the written path,
	/// or -1 if there is none.
	/// </summary>
	public static int GetNewPath(int chr, float xpos, float zpos, int zielort)
	{
		if(zielort == 0) zielort = Random.Range(0, WaypointTable.Length/2);
		return SuchePfad(WaypointTable, nachbarn, character_pathtrees, chr, xpos, zpos, zielort, 0.3f);
	}

	/// <summary>
	/// Joins every pair of waypoints that lie more than 0 and at most radius apart. Entries at the
	/// same spot (the unused table slots of the smaller tents) stay without neighbours.
	/// </summary>
	public static int[][] ErzeugeNachbarn(float[] tabelle, float radius)
	{
		int anzahl = tabelle.Length/2;
		int[][] ergebnis = new int[anzahl][];
		int[] liste = new int[anzahl];
		for(int i = 0; i < anzahl; i++)
		{
			int n = 0;
			for(int j = 0; j < anzahl; j++)
			{
				float dx = tabelle[j*2] - tabelle[i*2];
				float dz = tabelle[j*2+1] - tabelle[i*2+1];
				float d = dx*dx + dz*dz;
				if(d > 0f && d <= radius*radius) liste[n++] = j;
			}
			ergebnis[i] = new int[n];
			System.Array.Copy(liste, ergebnis[i], n);
		}
		return ergebnis;
	}

	/// <summary>
	/// Dijkstra from the waypoint nearest to (xpos, zpos) to ziel. Each edge costs its length, made
	/// up to umweg (0..1) longer at random, so people do not all walk the same line. The path is
	/// written to pfade[512*chr + 0..n]: slot 0 the destination, slot n the start, and slot n+1 the
	/// start once more. A start that is the destination itself becomes destination, farthest
	/// neighbour, so a walker standing on it still gets a step to walk.
	/// </summary>
	public static int SuchePfad(float[] tabelle, int[][] graph, int[] pfade, int chr, float xpos, float zpos, int ziel, float umweg)
	{
		int anzahl = tabelle.Length/2;
		if(ziel < 0 || ziel >= anzahl || graph[ziel].Length == 0) return -1;
		int start = -1;
		float best = float.MaxValue;
		for(int i = 0; i < anzahl; i++)
		{
			if(graph[i].Length == 0) continue;
			float dx = tabelle[i*2] - xpos;
			float dz = tabelle[i*2+1] - zpos;
			if(dx*dx + dz*dz < best)
			{
				best = dx*dx + dz*dz;
				start = i;
			}
		}
		if(kosten == null || kosten.Length < anzahl)
		{
			kosten = new float[anzahl];
			vorgaenger = new int[anzahl];
			fertig = new bool[anzahl];
		}
		for(int i = 0; i < anzahl; i++)
		{
			kosten[i] = float.MaxValue;
			vorgaenger[i] = -1;
			fertig[i] = false;
		}
		kosten[start] = 0f;
		offen = 0;
		Einfuegen(start, 0f);
		while(true)
		{
			if(offen == 0) return -1;
			int u = Entnehmen();
			if(fertig[u]) continue;
			if(u == ziel) break;
			fertig[u] = true;
			foreach(int v in graph[u])
			{
				if(fertig[v]) continue;
				float dx = tabelle[v*2] - tabelle[u*2];
				float dz = tabelle[v*2+1] - tabelle[u*2+1];
				float k = kosten[u] + Mathf.Sqrt(dx*dx + dz*dz)*(1f + umweg*Random.value);
				if(k < kosten[v])
				{
					kosten[v] = k;
					vorgaenger[v] = u;
					Einfuegen(v, k);
				}
			}
		}
		int basis = 512*chr;
		int n = 0;
		for(int w = ziel; w != -1; w = vorgaenger[w])
		{
			if(n >= 510) return -1;
			pfade[basis + n] = w;
			n++;
		}
		if(n == 1)
		{
			int weit = graph[ziel][0];
			foreach(int v in graph[ziel])
			{
				if(AbstandQuadrat(tabelle, v, ziel) > AbstandQuadrat(tabelle, weit, ziel)) weit = v;
			}
			pfade[basis + 1] = weit;
			n = 2;
		}
		pfade[basis + n] = pfade[basis + n - 1];
		return n - 1;
	}

	// Binary heap of the open waypoints, cheapest first; a waypoint may be in it more than once,
	// the stale entries are skipped when taken out.
	private static void Einfuegen(int knoten, float k)
	{
		if(offen == heapKnoten.Length)
		{
			System.Array.Resize(ref heapKnoten, offen*2);
			System.Array.Resize(ref heapKosten, offen*2);
		}
		int i = offen++;
		while(i > 0 && heapKosten[(i-1)/2] > k)
		{
			heapKnoten[i] = heapKnoten[(i-1)/2];
			heapKosten[i] = heapKosten[(i-1)/2];
			i = (i-1)/2;
		}
		heapKnoten[i] = knoten;
		heapKosten[i] = k;
	}

	private static int Entnehmen()
	{
		int ergebnis = heapKnoten[0];
		offen--;
		int knoten = heapKnoten[offen];
		float k = heapKosten[offen];
		int i = 0;
		while(i*2+1 < offen)
		{
			int c = i*2+1;
			if(c+1 < offen && heapKosten[c+1] < heapKosten[c]) c++;
			if(heapKosten[c] >= k) break;
			heapKnoten[i] = heapKnoten[c];
			heapKosten[i] = heapKosten[c];
			i = c;
		}
		heapKnoten[i] = knoten;
		heapKosten[i] = k;
		return ergebnis;
	}

	private static float AbstandQuadrat(float[] tabelle, int a, int b)
	{
		float dx = tabelle[a*2] - tabelle[b*2];
		float dz = tabelle[a*2+1] - tabelle[b*2+1];
		return dx*dx + dz*dz;
	}
}
