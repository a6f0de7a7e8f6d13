/*
 * Loads the private-home drop table from the CSV resource Master/privateHome_master. Each row
 * becomes one DropData, filled by LoadDropItemData. GetPrivateHomeDrop returns null until Loading
 * has run, and each Loading call replaces the list.
 */
using UnityEngine;


using System.Collections;

using System.Collections.Generic;




//ドロップデータ

public class HomeDropMaster : CsvLoadBase {

	List<DropData> dropData;

	public void Loading() {

		//ドロップデータ

		dropData = new List<DropData> ();

		StartLoadDrop (dropData, "privateHome_master");



	}



	public List<DropData> GetPrivateHomeDrop() { return dropData; }



	//プライベートホームドロップCSV

	void StartLoadDrop(List<DropData> dropList, string fileName) {



		TextAsset csv = Resources.Load (string.Format ("Master/{0}", fileName)) as TextAsset;



		ArrayList arylst = Library.ConvertCSV (csv.ToString ());

		foreach (ArrayList ary in arylst) {



			DropData d = new DropData ();



			// Each CSV row is turned into a string array before its fields are read into the
			// DropData.
			string[] stringArray = (string[])ary.ToArray (typeof(string));



			LoadDropItemData (d, stringArray, 1);





			dropList.Add (d);



		}



		csv = null;

	}





}
