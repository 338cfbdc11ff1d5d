/*
 * Shared static values: the save-file extension, the save folder and the editable suffix that are
 * joined into file paths, a map from language name to language code, and a reference screen size.
 */
using System.Collections.Generic;
using UnityEngine;

public class BlytheConstants {
	public static readonly string SAVED_FILE_FORMAT = ".txt";
	public static readonly string SAVED_DATA_FOLDER = "saveddata";
	public static readonly string EDITABLE_SAVED_DATA_SUFFIX = "_editable";
	
	public static readonly Dictionary<string, string> LOCALIZED_LANGUAGES = new Dictionary<string, string>() {
		{"english", "en"},
		{"spanish", "es"},
		{"french", "fr"},
		{"italian", "it"}
	};
	public static readonly string LOCALIZED_TEXT_NAME = "localized_texts_";

	public static readonly float MASTER_SCREEN_WIDTH = 1136.0f;
	public static readonly float MASTER_SCREEN_HEIGHT = 768.0f;
	
}
