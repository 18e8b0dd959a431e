/*
 * Holds the model, view and controller that game components reach through.
 */
using UnityEngine;

public class Game : MonoBehaviour
{
	public Model 		model;
	public View 		view;
	public Controller 	controller;
}
