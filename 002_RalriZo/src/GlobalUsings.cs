// The form uses KM's folder enum and the modeller's material classes without a using of its own.
global using KM;
global using Sapfir;
