using UnityEngine;

/// <summary>
/// Paths of the visitors on the festival ground. The ground is a graph of waypoints: two waypoints
/// are joined when they lie at most NACHBAR_RADIUS apart (the walkways form a 14-unit lattice, so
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
		-95,-160,-95,-150,-95,-140,95,-160,95,-150,95,-140,-95,140,-95,150,-95,160,95,140,95,150,95,160,-120,-310,-120,-300,-120,-290,120,-310,120,-300,120,-290,-120,-255,-120,-245,-120,-235,120,-255,120,-245,120,-235,
		-120,-200,-120,-190,-120,-180,120,-200,120,-190,120,-180,-120,-145,-120,-135,-120,-125,120,-145,120,-135,120,-125,-120,-90,-120,-80,-120,-70,120,-90,120,-80,120,-70,-120,-35,-120,-25,-120,-15,120,-35,120,-25,120,-15,
		-30,-340,-30,-330,-30,-320,30,-340,30,-330,30,-320,-30,-300,-30,-290,-30,-280,30,-300,30,-290,30,-280,-30,-260,-30,-250,-30,-240,30,-260,30,-250,30,-240,-30,-220,-30,-210,-30,-200,30,-220,30,-210,30,-200,
		-40,-170,-40,-160,-40,-150,40,-170,40,-160,40,-150,-40,-130,-40,-120,-40,-110,40,-130,40,-120,40,-110,-40,-90,-40,-80,-40,-70,40,-90,40,-80,40,-70,-40,-50,-40,-40,-40,-30,40,-50,40,-40,40,-30,
		-50,0,-50,10,-50,20,50,0,50,10,50,20,-50,40,-50,50,-50,60,50,40,50,50,50,60,-50,80,-50,90,-50,100,50,80,50,90,50,100,-50,120,-50,130,-50,140,50,120,50,130,50,140,
		-60,170,-60,180,-60,190,60,170,60,180,60,190,-60,210,-60,220,-60,230,60,210,60,220,60,230,-60,250,-60,260,-60,270,60,250,60,260,60,270,-60,290,-60,300,-60,310,60,290,60,300,60,310,
		-165,-317,-151,-317,-137,-317,-123,-317,-109,-317,-95,-317,-81,-317,-67,-317,-25,-317,-11,-317,3,-317,17,-317,73,-317,87,-317,101,-317,115,-317,129,-317,143,-317,157,-317,-165,-303,-123,-303,-109,-303,-95,-303,-81,-303,
		-67,-303,-25,-303,-11,-303,3,-303,17,-303,73,-303,87,-303,101,-303,115,-303,157,-303,-165,-289,-109,-289,-95,-289,-81,-289,-67,-289,-25,-289,-11,-289,3,-289,17,-289,73,-289,87,-289,101,-289,115,-289,157,-289,
		-165,-275,-151,-275,-137,-275,-123,-275,-109,-275,-95,-275,-81,-275,-67,-275,-25,-275,-11,-275,3,-275,17,-275,31,-275,73,-275,87,-275,101,-275,115,-275,129,-275,143,-275,157,-275,-165,-261,-151,-261,-137,-261,-123,-261,
		-109,-261,-95,-261,-81,-261,-67,-261,-25,-261,-11,-261,3,-261,17,-261,73,-261,87,-261,101,-261,115,-261,129,-261,143,-261,157,-261,-165,-247,-109,-247,-95,-247,-81,-247,-67,-247,-25,-247,-11,-247,3,-247,17,-247,
		73,-247,87,-247,101,-247,115,-247,157,-247,-165,-233,-109,-233,-95,-233,-81,-233,-67,-233,-53,-233,-39,-233,-25,-233,-11,-233,3,-233,17,-233,31,-233,45,-233,59,-233,73,-233,87,-233,101,-233,115,-233,157,-233,
		-165,-219,-151,-219,-137,-219,-123,-219,-109,-219,-95,-219,-81,-219,-67,-219,-25,-219,-11,-219,3,-219,17,-219,73,-219,87,-219,101,-219,115,-219,129,-219,143,-219,157,-219,-165,-205,-123,-205,-109,-205,-95,-205,-81,-205,
		-67,-205,-25,-205,-11,-205,3,-205,17,-205,31,-205,73,-205,87,-205,101,-205,115,-205,157,-205,-165,-191,-109,-191,-95,-191,-81,-191,-67,-191,-53,-191,-39,-191,-25,-191,-11,-191,3,-191,17,-191,31,-191,45,-191,
		59,-191,73,-191,87,-191,101,-191,115,-191,157,-191,-165,-177,-123,-177,-109,-177,-95,-177,-81,-177,-67,-177,-53,-177,-39,-177,-25,-177,-11,-177,3,-177,17,-177,31,-177,45,-177,59,-177,73,-177,87,-177,101,-177,
		115,-177,157,-177,-165,-163,-151,-163,-81,-163,-25,-163,-11,-163,3,-163,17,-163,31,-163,87,-163,143,-163,157,-163,-165,-149,-81,-149,-25,-149,-11,-149,3,-149,17,-149,31,-149,87,-149,157,-149,-165,-135,-95,-135,
		-81,-135,-39,-135,-25,-135,-11,-135,3,-135,17,-135,31,-135,87,-135,157,-135,-165,-121,-123,-121,-109,-121,-95,-121,-81,-121,-25,-121,-11,-121,3,-121,17,-121,31,-121,87,-121,101,-121,115,-121,157,-121,-165,-107,
		-151,-107,-137,-107,-123,-107,-109,-107,-95,-107,-81,-107,-25,-107,-11,-107,3,-107,17,-107,31,-107,87,-107,101,-107,115,-107,129,-107,143,-107,157,-107,-165,-93,-123,-93,-109,-93,-95,-93,-81,-93,-25,-93,-11,-93,
		3,-93,17,-93,31,-93,87,-93,101,-93,115,-93,157,-93,-165,-79,-109,-79,-95,-79,-81,-79,-25,-79,-11,-79,3,-79,17,-79,31,-79,87,-79,101,-79,115,-79,157,-79,-165,-65,-123,-65,-109,-65,-95,-65,
		-81,-65,-39,-65,-25,-65,-11,-65,3,-65,17,-65,31,-65,87,-65,101,-65,115,-65,157,-65,-165,-51,-151,-51,-137,-51,-123,-51,-109,-51,-95,-51,-81,-51,-25,-51,-11,-51,3,-51,17,-51,31,-51,87,-51,
		101,-51,115,-51,129,-51,143,-51,157,-51,-165,-37,-109,-37,-95,-37,-81,-37,-25,-37,-11,-37,3,-37,17,-37,31,-37,87,-37,101,-37,115,-37,157,-37,-165,-23,-109,-23,-95,-23,-81,-23,-67,-23,-53,-23,
		-39,-23,-25,-23,-11,-23,3,-23,17,-23,31,-23,45,-23,59,-23,73,-23,87,-23,101,-23,115,-23,157,-23,-165,-9,-151,-9,-137,-9,-123,-9,-109,-9,-95,-9,-81,-9,-67,-9,-53,-9,-39,-9,-25,-9,
		-11,-9,3,-9,17,-9,31,-9,45,-9,59,-9,73,-9,87,-9,101,-9,115,-9,129,-9,143,-9,157,-9,-165,5,-151,5,-137,5,-123,5,-109,5,-95,5,-53,5,-39,5,-25,5,-11,5,3,5,
		17,5,31,5,45,5,87,5,101,5,115,5,129,5,143,5,157,5,-165,19,-151,19,-137,19,-123,19,-109,19,-95,19,-39,19,-25,19,-11,19,3,19,17,19,31,19,45,19,87,19,101,19,
		115,19,129,19,143,19,157,19,-165,33,-151,33,-137,33,-123,33,-109,33,-95,33,-81,33,-67,33,-53,33,-39,33,-25,33,-11,33,3,33,17,33,31,33,45,33,59,33,73,33,87,33,101,33,
		115,33,129,33,143,33,157,33,-165,47,-151,47,-137,47,-123,47,-109,47,-95,47,-53,47,-39,47,-25,47,-11,47,3,47,17,47,31,47,45,47,87,47,101,47,115,47,129,47,143,47,157,47,
		-165,61,-151,61,-137,61,-123,61,-109,61,-95,61,-39,61,-25,61,-11,61,3,61,17,61,31,61,45,61,87,61,101,61,115,61,129,61,143,61,157,61,-165,75,-151,75,-137,75,-123,75,-109,75,
		-95,75,-53,75,-39,75,-25,75,-11,75,3,75,17,75,31,75,45,75,87,75,101,75,115,75,129,75,143,75,157,75,-165,89,-151,89,-137,89,-123,89,-109,89,-95,89,-39,89,-25,89,-11,89,
		3,89,17,89,31,89,45,89,87,89,101,89,115,89,129,89,143,89,157,89,-165,103,-151,103,-137,103,-123,103,-109,103,-95,103,-53,103,-39,103,-25,103,-11,103,3,103,17,103,31,103,45,103,
		87,103,101,103,115,103,129,103,143,103,157,103,-165,117,-151,117,-137,117,-123,117,-109,117,-95,117,-53,117,-39,117,-25,117,-11,117,3,117,17,117,31,117,45,117,87,117,101,117,115,117,129,117,
		143,117,157,117,-165,131,-151,131,-95,131,-39,131,-25,131,-11,131,3,131,17,131,31,131,45,131,87,131,143,131,157,131,-165,145,-151,145,-95,145,-53,145,-39,145,-25,145,-11,145,3,145,17,145,
		31,145,45,145,87,145,143,145,157,145,-165,159,-151,159,-81,159,-67,159,-53,159,-39,159,-25,159,-11,159,3,159,17,159,31,159,45,159,59,159,73,159,87,159,143,159,157,159,-165,173,-151,173,
		-137,173,-123,173,-109,173,-53,173,-39,173,-25,173,-11,173,3,173,17,173,31,173,45,173,101,173,115,173,129,173,143,173,157,173,-165,187,-151,187,-137,187,-123,187,-109,187,-53,187,-39,187,-25,187,
		-11,187,3,187,17,187,31,187,45,187,101,187,115,187,129,187,143,187,157,187,-165,201,-151,201,-137,201,-123,201,-109,201,-95,201,-81,201,-67,201,-53,201,-39,201,-25,201,-11,201,3,201,17,201,
		31,201,45,201,59,201,73,201,87,201,101,201,115,201,129,201,143,201,157,201,-165,215,-151,215,-137,215,-123,215,-109,215,-53,215,-39,215,-25,215,-11,215,3,215,17,215,31,215,45,215,59,215,
		101,215,115,215,129,215,143,215,157,215,-165,229,-151,229,-137,229,-123,229,-109,229,-53,229,-39,229,-25,229,-11,229,3,229,17,229,31,229,45,229,101,229,115,229,129,229,143,229,157,229,-165,243,
		-151,243,-137,243,-123,243,-109,243,-95,243,-81,243,-67,243,-53,243,-39,243,-25,243,-11,243,3,243,17,243,31,243,45,243,59,243,73,243,87,243,101,243,115,243,129,243,143,243,157,243,-165,257,
		-151,257,-137,257,-123,257,-109,257,-53,257,-39,257,-25,257,-11,257,3,257,17,257,31,257,45,257,101,257,115,257,129,257,143,257,157,257,-165,271,-151,271,-137,271,-123,271,-109,271,-53,271,-39,271,
		-25,271,-11,271,3,271,17,271,31,271,45,271,101,271,115,271,129,271,143,271,157,271,-165,285,-151,285,-137,285,-123,285,-109,285,-53,285,-39,285,-25,285,-11,285,3,285,17,285,31,285,45,285,
		59,285,101,285,115,285,129,285,143,285,157,285,-39,299,-25,299,-11,299,3,299,17,299,31,299,45,299
	};

	public static int[] character_pathtrees;		// 512 eintraege je besucher, von hinten nach vorne gelesen

	private const float NACHBAR_RADIUS = 19.9f;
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
				float d = AbstandQuadrat(tabelle, j, i);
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
				float k = kosten[u] + Mathf.Sqrt(AbstandQuadrat(tabelle, v, u))*(1f + umweg*Random.value);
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
