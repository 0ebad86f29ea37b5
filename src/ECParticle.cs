/*
 * Style that references a particle asset file.
 */
using UnityEngine;

public class ECParticle : ECStyle
{
	public Object File;
}
