/// <summary>
/// Star task kinds; TaskManager keeps one counter per kind, so there are six at most.
/// </summary>
public enum TaskList {Stunt1, Stunt2, Stunt3, BreakObjects, CrushCars, Distance}
