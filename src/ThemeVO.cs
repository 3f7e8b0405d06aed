/*
 * One world from MapData.xml: its name, colum, row and levels in file order.
 */
using System.Collections.Generic;

public class ThemeVO 
{
	public string name;
	public int colum;
	public int row;
	public List<LevelVO> level = new List<LevelVO>();
}
