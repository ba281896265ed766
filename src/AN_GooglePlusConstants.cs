/// <summary>
/// ANNOTATION_NONE is 0, so it is the default when no annotation is set.
/// </summary>
public enum AN_PlusBtnAnnotation {
	
	/// <summary>
	/// Displays no annotation
	/// </summary>
	ANNOTATION_NONE = 0,
	
	/// <summary>
	/// Displays the annotation bubble with the recommended counts 	
	/// </summary>
	ANNOTATION_BUBBLE = 1,
	
	/// <summary>
	/// Displays the recommended count inline to the right of the button 	
	/// </summary>
	ANNOTATION_INLINE = 2
}





/// <summary>
/// The numbering is not by size: at 2x, SIZE_STANDARD (24dip) is smaller than SIZE_TALL (42dip).
/// </summary>
public enum AN_PlusBtnSize {
	
	/// <summary>
	/// 13dip with 1x image assets, 20dip with 1.5x, 26dip with 2x and 30dip wit 3x.	
	/// </summary>
	SIZE_SMALL = 0,
	
	/// <summary>
	/// 15dip with 1x image assets, 23dip with 1.5x, 30dip with 2x and 34dip with 3x.
	/// </summary>
	SIZE_MEDIUM = 1,
	
	
	/// <summary>
	/// 21dip with 1x image assets, 32dip with 1.5x, 42dip with 2x and 48dip with 3x.
	/// </summary>
	SIZE_TALL = 2,
	
	
	/// <summary>
	/// 24dip with 1x, 1.5x and 2x image assets and 25dip with 3x image assets at 19px minimum width.
	/// </summary>
	SIZE_STANDARD = 3
}
