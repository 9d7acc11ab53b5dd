// Stand-in for the animation library that three scripts import (using Ani;) and never call.
namespace Ani { }
