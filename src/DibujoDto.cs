/*
 * Serializable record of a drawing's width, height and file name.
 */
using System;

[Serializable]
public class DibujoDto {
	public DibujoDto(int pwidth, int pheight, string pfichero) {
		width = pwidth;
		height = pheight;
		fichero = pfichero;
	}
	
	public int width;
	public int height;
	public String fichero;
}
