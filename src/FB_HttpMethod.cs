/*
 * HTTP verbs where GET is 0, and POST and DELETE take 1 and 2 implicitly.
 */
using UnityEngine;


public enum FB_HttpMethod {
	GET = 0,
	POST,
	DELETE
}
