/*
 * Lays out copies of pinTemplate in a grid of numRows by numCols, centred on this object within a
 * rectangle of the given size. Each copy is parented here and tagged PinUndefined, then switched
 * to setPinsTypeTo unless that is Undefined. With oddPinRow, every second row holds one pin fewer
 * and is shifted half a column, giving a staggered layout. Pins are numbered from 1 row by row,
 * numbers in indexDisablePinCreation are skipped, and the gizmo pass draws the outline and the
 * same positions.
 */
using UnityEngine;

[System.Serializable]
public class PinsMakeRect : MonoBehaviour 
{
	public int numCols;
	public int numRows;
	public bool oddPinRow = true;
	public PhysicMaterial normalPinPhysMat;
	public GameObject pinTemplate;
	public tPinType setPinsTypeTo;
	public Vector2 size = new Vector2(1, 1);
	public int[] indexDisablePinCreation;
	
	// Editor only
	Color sceneViewDisplayColor = new Color(1, 1, 0, 0.75f);
	float gizmoPinRadius = 0.4f;
	
	public virtual void DrawGizmos(bool selected)
	{
		if (selected)
			Gizmos.color = new Color (1, 1, 1, 0.75f);
		else
			Gizmos.color = sceneViewDisplayColor;

		GUIStyle fontStyle = new GUIStyle("TextField");
		fontStyle.normal.textColor = new Color(0f , 0f, 0f);
		fontStyle.fontSize = 20;
		
		Vector3 topLeft = transform.TransformPoint(-size.x / 2, size.y / 2, 0);
		Vector3 bottomLeft = transform.TransformPoint(-size.x / 2, -size.y / 2, 0);
		Vector3 topRight = transform.TransformPoint(size.x / 2, size.y / 2, 0);
		Vector3 bottomRight = transform.TransformPoint(size.x / 2, -size.y / 2, 0);
		
		Gizmos.DrawLine(topLeft, bottomLeft);
		Gizmos.DrawLine(bottomLeft, bottomRight);
		Gizmos.DrawLine(bottomRight, topRight);
		Gizmos.DrawLine(topRight, topLeft);
		
		// Draw pins' gizmo spheres
		float distX = size.x / numCols;
		float distY = size.y / numRows;
		
		// Prepare indices
		int idx = 0;
		
		// Draw gizmos
		
		for(int row = 0; row < numRows; row++)
		{
			// Init for current row
			int evenOddDif = 0;
			// Odd rows (1, 3, …) lose their last column when staggering is on.
			if(row % 2 != 0 && oddPinRow)
				evenOddDif = 1;
			
			for (int col = 0; col < numCols - evenOddDif; col++) 
			{
				// Draw gizmo if allowed
				if(CanCreatePin(idx + col + 1))
				{
					// The +0.5 and -distX/2 cancel, leaving (col - numCols/2, plus 0.5 when
					// numCols is even) times distX, using integer division. Shortened rows add
					// half a column on top of that.
					Vector3 boundPoint = new Vector3((col - numCols / 2 + 0.5f * ((numCols + 1) % 2) + 0.5f) * distX - distX/2 + (distX/2) * evenOddDif, -(row - numRows / 2 + 0.5f * ((numRows + 1) % 2)) * distY, 0);
					boundPoint = transform.TransformPoint(boundPoint);
					Gizmos.DrawWireSphere(boundPoint, gizmoPinRadius);
				}
			}
			
			// Numbering carries on across rows. With 3 columns and oddPinRow, row 0 holds 1 to 3,
			// row 1 holds 4 and 5, and row 2 holds 6 to 8.
			idx += numCols - evenOddDif;
		}
	}
	
	public virtual void OnDrawGizmosSelected()
	{
		DrawGizmos(true);
	}
	
	public virtual void OnDrawGizmos()
	{
		DrawGizmos(false);
	}
	
	public virtual void Start()
	{
		// Distance between pins
		float distX = size.x / numCols;
		float distY = size.y / numRows;
		GameObject objPin = null;
		
		// Prepare indices
		int idx = 0;
		
		// Create pins
		for(int row = 0; row < numRows; row++)
		{
			// Init for current row
			int evenOddDif = 0;
			// With oddPinRow, the shortened rows are what make the grid staggered.
			if(row % 2 != 0 && oddPinRow)
				evenOddDif = 1;
			
			// Create pins for current row
			for (int col = 0; col < numCols - evenOddDif; col++) 
			{
				// Create pin if allowed
				if(CanCreatePin(idx + col + 1))
				{
					// Create pin
					objPin = (GameObject) Object.Instantiate(pinTemplate);
					(objPin.GetComponent(typeof(ObjPin)) as ObjPin).pinType = tPinType.Undefined;
					// The type is reset to Undefined just above. setPinsTypeTo below overrides it
					// and calls updateType, which with autoTag on also retags the pin from
					// PinUndefined to Pin.
					objPin.transform.parent = transform;
					// Example: numCols 3 and size.x 3 give x = -1, 0, 1 on full rows and -0.5, 0.5
					// on shortened rows. With numRows 3, row 0 sits at +distY and row 2 at -distY,
					// so rows run downward.
					objPin.transform.position = transform.TransformPoint((col - numCols / 2 + 0.5f * ((numCols + 1) % 2) + 0.5f) * distX - distX/2 + (distX/2) * evenOddDif, -(row - numRows / 2 + 0.5f * ((numRows + 1) % 2)) * distY, 0);
					objPin.tag = "PinUndefined";
					
					// Set pin color
					if(setPinsTypeTo != tPinType.Undefined)
					{
						(objPin.GetComponent(typeof(ObjPin)) as ObjPin).pinType = setPinsTypeTo;
						(objPin.GetComponent(typeof(ObjPin)) as ObjPin).updateType();
					}
				}
			}

			// Update index for next row
			idx += numCols - evenOddDif;
		}
	}
	
	/// <summary>
	/// Linear search of the 1-based pin numbers; a match blocks creation.
	/// </summary>
	public virtual bool CanCreatePin(int idx)
	{
		foreach(int disabler in indexDisablePinCreation)
		{
			if(disabler == idx)
				return false;
		}
		
		return true;
	}
}
