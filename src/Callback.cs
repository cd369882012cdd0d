/// <summary>Generic delegate for callbacks with no arguments.</summary>
public delegate void Callback();

/// <summary>Generic delegate for callbacks with one argument.</summary>
public delegate void Callback<T>(T arg1);

/// <summary>Generic delegate for callbacks with two arguments.</summary>
public delegate void Callback<T, U>(T arg1, U arg2);

/// <summary>Generic delegate for callbacks with three arguments.</summary>
public delegate void Callback<T, U, V>(T arg1, U arg2, V arg3);
