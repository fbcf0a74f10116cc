/*
 * Compile-time settings shared by the scripts: a reference resolution and canvas size, tag strings
 * that the code compares against, and screen-fraction layout values. Each tag string must exactly
 * match a tag defined for the project, or tag lookups and comparisons will not match anything.
 */
using UnityEngine;

public class Constants {

    public const int DEFAULT_RESOLUTION_X = 720;
    public const int DEFAULT_RESOLUTION_Y = 1200;

    /// <summary>
    /// The title screen uses these as the centre point around which it spawns planets.
    /// </summary>
    public const int DEFAULT_CANVAS_X = 720;
    public const int DEFAULT_CANVAS_Y = 1200;

    public const string GROUND_TAG = "GroundTag";
    public const string OBSTACLE_TAG = "ObstacleTag";
    public const string NEAR_OBSTACLE_TAG = "NearObstacle";
    public const string TAP_TEXT_TAG = "TapText";
    public const string LONG_TEXT_TAG = "Long_text";
    public const string QUICK_TEXT_TAG = "Quick_text";
    public const string DESTROY_ALL_TAG = "DestroyAll";
    public const string MORE_TIME_TAG = "MoreTime";
    public const string MAX_SPEED_TAG = "MaxSpeed";

    public const float BACK_BUTTON_PERCENT_X = 0.01f;
    public const float BACK_BUTTON_PERCENT_Y = 0.85f;
    public const float BACK_BUTTON_HEIGHT_PERCENT_X = 0.2f;


    public const float SCORE_PERCENT_X = 0.8f;
    public const float SCORE_PERCENT_Y = 0.01f;
    public const float SCORE_HEIGHT_PERCENT = 0.1f;
    public const float SCORE_WIDTH_PERCENT = 0.2f;

    public const float DIALOG_HEIGHT_PERCENT = 0.05f;
    public const float DIALOG_WIDTH_PERCENT = 0.3f;


}
