using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;

public class RfidReader : MonoBehaviour{
	public float readTimeOut = 2;
	public string tagsFilePath = "Nukontroller/VALDERA_RFID_CARD_DBv2";

	private StringBuilder charBuffer;
	private float firstCharacterReadTimeStamp;
	private string[] cardType;
	private Dictionary<string, int> cardTags;


	private void Awake(){
		charBuffer = new StringBuilder();
		cardTags = new Dictionary<string, int>();
		// The first CSV row names card types, one per column; every later cell is a tag of that
		// column's type.
		TextAsset tagsAsset = (TextAsset)Resources.Load(tagsFilePath, typeof(TextAsset));
		if(null != tagsAsset){
			Csv csv = new Csv(tagsAsset.text);
			int numCols = csv.GetColumnsCount();
			cardType = new string[numCols];
			for(int col = 0; col < numCols; col++){
				cardType[col] = csv.GetStringAt(0, col);
			}
			
			int numRows = csv.GetRowsCount();
			for(int row = 1; row < numRows; row++){
				for(int col = 0; col < numCols; col++){
					try{
						// A tag already listed throws on Add; it is logged and keeps its first
						// column.
						cardTags.Add(csv.GetStringAt(row, col), col);
					}
					catch(Exception e){
						Utils.Log("Exception while readind tag at row " + row + " and col " + col + " - " + e.Message);
					}
				}
			}
		}
		else{
			cardType = new string[0];
			Utils.Log("Can't load the rfid tags asset at:" + tagsFilePath);
		}
	}
	
	private void Update(){
		foreach(char c in Input.inputString){
			// The first character of the sequence is used to set the timestamp
			if(charBuffer.Length == 0){
				firstCharacterReadTimeStamp = Time.time;
			}
			// If we receive a new line char or the right number of chars for a tag
			// we reset the buffer and check the value of the read tag
			if(c == '\r' || charBuffer.Length == 10){
				CheckAndNotify(charBuffer.ToString());
				charBuffer.Length = 0;
			}
			// Otherwise, we just store the value of the last character read
			else{
				charBuffer.Append(c);
			}
		}
		// If the time between the current time and the first character of the read sequences is too big, we reset the buffer
		if(Time.time - firstCharacterReadTimeStamp > readTimeOut){
			charBuffer.Length = 0;
		}
	}

	/// <summary>
	/// Checks the and notify.
	/// </summary>
	/// <param name="tag">Tag.</param>
	private void CheckAndNotify(string tag){
		if(tag.Length > 0){
			try{
				// A tag not in the table throws and is reported as unknown.
				string typeOfTag = cardType[cardTags[tag]];
				Messenger<string, string>.Invoke("RfidCardSwiped", typeOfTag, tag);
			}
			catch(Exception){
				Messenger<string>.Invoke("RfidCardUnknown", tag);
			}
		}
	}
}
