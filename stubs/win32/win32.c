/* Stand-in for the user32 and kernel32 functions that the add-in calls (see README). */
