/// <summary>
/// Numbering starts at 1, so default(GADBannerSize) is 0 and matches no member.
/// </summary>
public enum GADBannerSize {
	/// Mobile marketplace banner ad sizes
  	BANNER = 1,

  	/// Phone and Tablet banner size (320x50 for phones and 468x60 for tablets).
  	SMART_BANNER = 2,

  	FULL_BANNER = 3,

  	LEADERBOARD = 4,
	
	/// Mobile marketplace IAB ad sizes
  	/// (http://www.iab.net/iab_products_and_industry_services/1421/1443/1452)
	MEDIUM_RECTANGLE = 5
}
