using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fixed spawn patterns: rows are separated by ';' and column indexes within a row by ','.
/// </summary>
public static class ItemiPaterni {

	private static Dictionary<int, string> paterni = new Dictionary<int, string>
	{{0, "0,1,2;0,1,2;0,1,2"},
		{1, "2;1,2,3;0,2,4;2;2;2"},
		{2, "0,1;0,1;0,1"},
		{3, "1;0,1,2;0,1,2;0,2"},
		{4, "2;1,3;0,4"},
		{5, "0,4;1,3;2"},
		{6, "2;1,3;0,4;0,2,4;0,4;1,3;2"},
		{7, "0,1,2,3,4"},
		{8, "2;1,2;0,1,2;0,1,2"},
		{9, "0,1,2;2;2"},
		{10, "0,4;1,3;2;1,3;0,4"}
	};
	
	public static List<Vector2> pozicije = new List<Vector2>();
	
	public static int brRedova = 0;
	
	public static void OdaberiPatern()
	{
		//random se odabire indeks paterna
		int i = Mathf.FloorToInt(Random.Range(0, paterni.Count));
		
		//u p se stavlja patern koji je odabran random
		string p = paterni[i];
		
		//patern se razdvaja po ';' na redove
		string[] p1 = p.Split(';');
		
		//u brRedova se stavlja broj redova paterna
		brRedova = p1.Length;
		
		// Shared static list, overwritten by each call; read it before the next OdaberiPatern.
		pozicije.Clear();
		
		//vrti se dok se vrijedonost varijable X ne izjednaci sa vrijedonsti brRedova
		//koja je velicine string[] p1 tj odabranog paterna npr 0,1,2
		for(int X = 0; X < brRedova; X++){
			//dijeli se trenut isting p1[x] tj 0,1,2 razmaknicao ','
			//dobija se niz { 0,1,2}
			string[] p2 = p1[X].Split(','); //0,2,4
			
			//Y ide od 0 dok ne dosegne duzinu niza p2
			//u ovaj slucaj p2 ima vrijedonst 3
			// u prvoj iteraciji podatak koji se sprema u poziciju je [0][0]
			// u drugoj iteraciji podatak koji se sprema u poziciju je [0][1]
			// u trecoj iteraciji podatak koji se sprema u poziciju je [0][2]
			// u cetvrtoj kad se izjednace velicina podijelenog segmeta la npr {0,1,2} i Y varijabla
			// program ne ulazi u petlju i ide dalje
			// u petoj iteraciji podatak koji se sprema u poziciju je [1][0]
			// u sestoj iteraciji podatak koji se sprema u poziciju je [1][1]
			// itd
			
			//u niz 'pozicije' se za odabrani patern spremaju pozicije itema (kolona, red)
			for(int Y = 0; Y < p2.Length; Y++) {
				// Stored as (column, row); "0,2,4" in row 2 gives (0,2), (2,2), (4,2).
				pozicije.Add(new Vector2( int.Parse(p2[Y]) , X));
			
			}
		}
	}
}
